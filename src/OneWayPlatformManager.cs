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
                // The first platform that reports moving is selected and every other platform is
                // destroyed, once.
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
                    platformSelected = true;
                    break;
                }
            }

        }
	}


}
