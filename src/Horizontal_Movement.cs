using UnityEngine;

public class Horizontal_Movement : MonoBehaviour {

    // Horizontal movement is the movemnet that is along the x axis.
    // By default, this script will move along the positive x axis.
    // This script can also move in the negative x direction
    // Updates:
    // 1) Use TransformPoint for the bounds instead of splitting up left and right tronsforms.
    //    This is a cleaner solution that accomplishes the same task. It is not as easy to understand.
    // 2) Edited script to be able to have any scaling.
    // 3) Fixed bug that can happen when you change the values of speed.
    
    // Important that the bound is set for the script to work.
    private float step;                         // Used to help control the speed of the movement
    private Vector3 startPosition;              // Only used for debug
    private Vector3 rightBound;                 // Used to find where the right bounds are
    private Vector3 leftBound;                  // Used to find where the left bounds are
    private bool movingRight;                   // Used to see if it is moving left or right
 
    // Initialize all the public variables
    // Important that speed has a value and the distances are anything but 0 for the script to work
    public float speed = 5f;                // Controls the speed of the movement   (default = 5)
    public float distanceLeft = 10f;         // Controls how for the platfrom will travel in negative x direction (default = 10)
    public float distanceRight = 10f;        // Controls how far the platfrom will travel in positive x direction (default = 10)

    // Use this for initialization
    void Start () {

        // Figure out how far the platfrom will travel each frame using the speed
        step = speed * Time.deltaTime; 

        startPosition = this.transform.position;

        // These two lines find the bounds points by using scale and distance as a percentage of the full distance
        leftBound = new Vector3(-distanceLeft /this.transform.localScale.x,0,0);

        rightBound = new Vector3(distanceRight/ this.transform.localScale.x,0,0);


        // Convert the bounds from local space to world space
        leftBound = this.transform.TransformPoint(leftBound);
        // The bounds are fixed in world space at Start, so moving or scaling the object later does
        // not shift them.
        rightBound = this.transform.TransformPoint(rightBound);

        // turns on the moving right bool
        movingRight = true;
	}
	
	/// <summary>
	/// step is recomputed every tick, so changing speed in the inspector takes effect at once.
	/// </summary>
	void FixedUpdate () {


        // Figure out how far the platfrom will travel each frame using the speed
        // Do this in FixedUpdate so it alwyas follows the physics enforced by FixedUpdate, just work better
        step = speed * Time.deltaTime; 

        // If the movingRight bool is true
        if(movingRight)
        {
            // Move towards the positive bounds
            transform.position = Vector3.MoveTowards(transform.position, rightBound, step);


            // When the point is farther than the right bound is - InverseTransforPoint finds the local distance to point.x is in negative if you go the opposite direction)
            if(transform.InverseTransformPoint(rightBound).x <= 0)
            {
                // turns moving right bool off
                // makes it move in the opposite direction
                movingRight = false;
            }
        }

        // If it is not moving right - must be moving left
        else
        {
            // Move towards the negative bounds
            transform.position = Vector3.MoveTowards(transform.position, leftBound, step);

            // When the point is farther than the left bound is 
            if(transform.InverseTransformPoint(leftBound).x >= 0)
            {
                // turns moving right back on 
                // makes it move in the opposite direction
                movingRight = true;

            }

        }


	}





}
