using UnityEngine;


// Naive Approach, but it has the right idea

public class TimedPlatforms : MonoBehaviour {

    // initialize variables - important variables needed for the script to work
    private int iteration;
    private float curTime;
    private Renderer top;
    private Renderer bottom;
    

    // public variables
    public GameObject[] platforms = new GameObject[9];
    private float five = 5f;

    // Use this for initialization
    void Start()
    {
        // default values..
        iteration = 0;
        curTime = 3;

        // can find for renderers for each set of platforms
        top = new Renderer();
        bottom = new Renderer();
    }

	
	// Update is called once per frame
	void Update () {

        // find the time
        curTime -= Time.deltaTime;


        // Every 3 seconds the current platform is hidden and the next one shown, wrapping back to
        // index 0 after the last.
        if (curTime <= 0 )
        {
            curTime = 3;

            // turn off the current platform and turn on the next one
            platforms[iteration].SetActive(false);

            iteration++;
            if (iteration == platforms.Length)
            {
                iteration = 0;
            }

            platforms[iteration].SetActive(true);


            
        }
	}


    void GetRends()
    {
        // this is not called at this point, but it was suppose to get the renderers to to pass it on and have them flicker as they were about to be turned off

        Renderer[] rends = platforms[iteration].GetComponentsInChildren<Renderer>();

        // Expects at least two renderers under the current platform.
        top = rends[0];
        bottom = rends[1];
    }


}
