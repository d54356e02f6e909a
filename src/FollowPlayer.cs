/*
 * Once the player enters this object's trigger, the object chases the object tagged Player every
 * physics step, and its speed grows by a fixed step each time until it reaches the cap.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

    GameObject target;
    public float speed = 1;
    public float acceleration = 0.25f;
    public float maxSpeed = 20;
    /// <summary>
    /// Never set back to false, so the chase lasts for the object's lifetime.
    /// </summary>
    public bool hasLeashed;

	// Use this for initialization
	public void Start ()
	{
	    target = GameObject.FindGameObjectWithTag("Player");
	}


    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            hasLeashed = true;
        }
    }

    public void FixedUpdate()
    {
        if (hasLeashed)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
            if (speed < maxSpeed)
            {
                // The cap is checked before adding, so speed can pass maxSpeed by up to one step:
                // 19.9 becomes 20.15.
                speed += acceleration;
            }
        }
    }

}
