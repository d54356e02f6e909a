using UnityEngine;

public class Rotator : MonoBehaviour {
    public Vector3 rotation;
	// Update is called once per frame
	public void Update ()
    {
	    // The rotation is in degrees per second on each axis.
	    transform.Rotate(rotation*Time.deltaTime);
	}
}
