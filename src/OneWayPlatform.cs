using UnityEngine;

public class OneWayPlatform : MonoBehaviour
{
    // Set once the player enters the trigger; it is never cleared.
    public bool moving;
    public Vector3 endingPosition;
    public float speed;

    void Update()
    {
        if (moving)
        {
            // Moves towards the ending position and stays there.
            transform.position = Vector3.MoveTowards(transform.position, endingPosition, speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player")
        {
            moving = true;
        }
    }
}
