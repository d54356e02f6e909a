using UnityEngine;

public class SpringPad : MonoBehaviour {

    private Vector3 velocityVector;

    public float springVelocity = 30f;

	// Use this for initialization
    private void Start()
    {
        // figure out how strong the velocity should be by turning the world space into the inspector space
        velocityVector = transform.TransformVector(new Vector3(0, springVelocity / transform.localScale.y, 0));
    }
	
	void OnTriggerEnter(Collider other)
    {
        // if another object that has a rigidbody, make it act as if it has been bounced off the pad
        if (other.rigidbody != null)
        {
            // Replaces the body's velocity outright instead of adding to it, so every bounce has
            // the same speed whatever the speed coming in.
            other.rigidbody.velocity = velocityVector;

            Debug.Log(velocityVector);
        }
    }


}
