using UnityEngine;

public class SpikeBallMove: MonoBehaviour 
{
    SurfaceGravity surfaceGravity;
    public float forceAmount = 10f;
	// Use this for initialization
	void Start () 
    {
        surfaceGravity = GetComponent<SurfaceGravity>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Pushes along the object's facing, which the surface rotation keeps level with the
        // ground.
        Vector3 v = transform.TransformDirection(Vector3.forward * forceAmount);
        surfaceGravity.attachedBody.AddForce(v);
	}
}
