using UnityEngine;

// This script moves and object between the up and down points
// This script goes for the y axis
// If you wanted to go in a negative enough in a given direction, make the distance more negative

// codes move up and down slightly for big platforms, but should be fine for the platforms that we have



// NOTE: Use Fixed Update to enforce the physics of using FixedUpdate
public class Vertical_Movement : MonoBehaviour {

    private float step;
    private Vector3 start_position; // only used for debug

    // Bounds what it is trying to climb to
    private Vector3 up_bound;

    // What it is trying to descend to
    private Vector3 down_bound;

    // Initialize all the public variables
    public float speed = 5f;                // Controls the speed of the movement   (default = 5)
    public float distance_up = 10f;         // Controls how for the platfrom will move in positive y  (default = 10)
    public float distance_down = 10f;       // Controls how far the platfrom will move in negative y (default = 10)


    // bool values to tell it what state it is currently in
    private bool moving_up;


    // Use this for initialization
    void Start()
    {
        start_position = this.transform.position;

        up_bound = new Vector3(start_position.x, start_position.y + distance_up,start_position.z);

        down_bound = new Vector3(start_position.x, start_position.y - distance_down, start_position.z);


        moving_up = true;
    }

    /// <summary>
    /// The bounds are fixed at Start, so the platform moves over distance_up plus distance_down in
    /// total.
    /// </summary>
    void FixedUpdate()
    {
        // Makes the movement the same regardles of the system
        step = speed * Time.fixedDeltaTime;


        // If it is moving up, change the position to move towards the bound
        if (moving_up)
        {
            transform.position =
                Vector3.MoveTowards(transform.position, up_bound, step);

            // It has moved too high! switch the bool and it goes down
            if (transform.position.y >= up_bound.y)
            {
                moving_up = false;
            }



        }

        // If it is not moving up, then it is moving down
        else
        {

            transform.position =
                Vector3.MoveTowards (transform.position, down_bound, step);

            // It has moved too low! switch the bool so it goes up
            if (transform.position.y <= down_bound.y)
            {
                moving_up = true;
            }


        }

    }










}
