using UnityEngine;

// This script is self containing, no need for scripts.
// Attach this script directly to the object and it will be movied up and down in the distance and speed given
// This script is general for the y direction
// Use the MoveTowards function to make it fluid
// Updates
// 1) Added Distance and Speed variables so it is easier to change for different objects
// 2) Edited the script to have variables in the editor to how for the distance and the speed of the levitation
public class Levitate : MonoBehaviour {

    public float distance;      // Distance traveled (Default = 0.5)
    public float speed;         // Speed of the movement (Default = 1)

    bool direction;             // What direction to follow
    private Vector3 initialPosition;    // What the initial position the object was
    private Vector3 upPosition;         // The position the object had to reach to move the other way
    private Vector3 downPosition;       // The position the object had to reach to move the other way

	// Use this for initialization
	public void Start () 
    {
        // Initialize the move direction to false
        direction = false;              

       // Get the current position who the gameobject has
        initialPosition = this.transform.position;      

        // The bounds are set once from the start position, so the object swings between y plus
        // distance and y minus distance, a total of 2 times distance.
        upPosition = new Vector3(this.transform.position.x, 
                                            initialPosition.y + distance,
                                             this.transform.position.z);

        downPosition = new Vector3(this.transform.position.x,
                                            initialPosition.y - distance,
                                            this.transform.position.z);

	}
	
	// Update is called once per frame
	public void Update () 
    {
        // If the direction bool is false, then move down
        if (!direction)
        {
            // MoveTowards never overshoots, so the exact equality test below is met on the frame
            // the target is reached.
            this.transform.position = 
                Vector3.MoveTowards(this.transform.position,
                                     downPosition, Time.deltaTime * speed);

            // Once the object is at where it is supposed to go down, turn the direction back on
            if (this.transform.position == downPosition)
            {
                direction = true;
            }
        }
        // If the direction is true, the object is moving up
        else
        {
            this.transform.position =
                Vector3.MoveTowards(this.transform.position,
                                     upPosition, Time.deltaTime * speed);

            // Once it has risen to the point of max height, switch bool and move down
            if (this.transform.position == upPosition)
            {
                direction = false;
            }
        }
	}
}
