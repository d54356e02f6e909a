using UnityEngine;

public class RotatingCubePlanet : MonoBehaviour, IEventReceiver {

    enum Actions
    {
        RotateLeft,
        RotateRight,
        RotateForward,
        RotateBackward,
        RotateDiagonally
    }

    public Vector3 endingPosition;

    public float speed;

    private bool isMoving;

    public GameObject levelExit;

	// Use this for initialization
	public void Start () 
    {

        // Set the isMoving bool to false by default
        isMoving = false;

        // Register with the event system
        EventManager.instance.Register(this);
	}
	
	// Update is called once per frame
	public void Update () 
    {
        // allows it to start moving
        if (isMoving)
        {
            // makes the platform move towards the ending position
            transform.position = Vector3.MoveTowards(transform.position, endingPosition, speed * Time.deltaTime);

            // if the platfrom has reached the ending position, activate the level exit's objects
            if (transform.position == endingPosition)
            {
                // enables the level exit
                levelExit.SetActive(true);
            }
        }
	}


    // Handles the Event - receives the event
    public void HandleEvent(AbstractEvent e)
    {
        TriggeredEvent whatTriggered = e as TriggeredEvent;

        // if the plafrosm has been triggered to begin moving
        if (whatTriggered != null && whatTriggered.message == "startMoving")
        {
            // Movement starts only on a TriggeredEvent whose message is exactly "startMoving";
            // other events are ignored.
            isMoving = true;
        }
    }


}
