using UnityEngine;

public class OneWayPlatformManager : MonoBehaviour 
{
    private OneWayPlatform[] platforms;
    private bool platformSelected;

	void Start () 
    {
        platforms = GetComponentsInChildren<OneWayPlatform>();
        platformSelected = false;
	}
	
	void Update () 
    {

        // if a platform hasn't already been selected to be used
        if (!platformSelected)
        {
            // check all of the one way platforms
            for (int j = 0; j < platforms.Length; ++j)
            {
                OneWayPlatform op = platforms[j];
                // As soon as one platform reports moving, every other platform is destroyed; the
                // null check skips entries that were already destroyed.
                if (op.moving)  // if one of the platforms was triggered to move
                {
                    // go through each of the platforms
                    for (int i = 0; i < platforms.Length; ++i)
                    {
                        if (i != j && platforms[i] != null) // if the current platform is not the one that just moved; and it has not already been destroyed
                        {
                            Destroy(platforms[i].gameObject);   // destroy the other platforms
                        }
                    }
                }
            }

        }
	}


}
