/*
 * Turns red and collidable at start; when a Player-tagged collider enters its trigger, it turns
 * green, stops colliding and reports itself to LevelManager.instance.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        DeactivateCheckpoint();
	}
	
	void OnTriggerEnter(Collider c) 
    {
        if (c.tag == "Player")
        {
            ActivateCheckpoint();
        }

	}

    public void DeactivateCheckpoint()
    {
        renderer.material.color = Color.red;
        collider.enabled = true;
    }

    public void ActivateCheckpoint()
    {
        // The collider is turned off first, so later trigger entries do not report the same
        // checkpoint again.
        collider.enabled = false;
        renderer.material.color = Color.green;

        LevelManager.instance.ReachedCheckpoint(this);
    }
}
