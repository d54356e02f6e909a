using UnityEngine;
using System.Collections.Generic;

public class SurfaceGravity : GravityReceiver {

    public float gravity = -20f;

    public Rigidbody attachedBody;

    // Controls the speed at which the object rotates to match the ground normal
    // Faster speeds are needed for fast or steep slopes, slower speeds are okay for shallow, gradual env
    public float rotateSpeed = 4.0f;

    // Controls how far to rayCast for surface normals (how close to the ground the object needs to be)
    // to pick up the surface gravity
    public float rayCastDistance = 10f;

    // This is used to configure the shoe for the old school games trick of detecting
    // floors and walls without an attached rigidbody and flickering rays back and forth
    public Vector3 relativeFootPosition = new Vector3(0, -1, 0);
    Vector3 currentGravity = Vector3.zero;
    public Vector3 CurrentGravity
    {
        get 
        {
            return currentGravity;
        
        }
    }
	
    // debug bool
    public bool DEBUG_BOOL = false;
	
	private Vector3 normal;
	
	
	// if we need to create groups, we can use layer masks to do so
	// only the environment is checked if the ground has a surface gravity source, otherwise the source is the only thing that will be checked
	int layerMask;
	
	private List<IGravitySource> gravitySources;
	bool hitGround;


	
	private void Start()
	{

        if(attachedBody == null)
        {
            attachedBody = GetComponent<Rigidbody>();

            if (attachedBody == null)
            {
                Debug.LogError("No Rigidbody found on " + gameObject.name);
            }
        }

        else
        {
            GravityModel g = attachedBody.GetComponent<GravityModel>();
            if (g)
            {
                // The GravityModel link is only made when attachedBody was set in the inspector,
                // not when it is found on this object.
                g.Controller = this;
            }

        }
		gravitySources = new List<IGravitySource>();
		// Only colliders on the "Ground" layer are hit by the downward ray.
		layerMask = LayerMask.GetMask("Ground");

        normal = transform.up;
	}
	
	private void Update()
	{
        if (DEBUG_BOOL)
        {

            Debug.DrawRay(transform.position, -transform.up * rayCastDistance, Color.green);
            Debug.DrawRay(transform.position, transform.forward * rayCastDistance, Color.blue);
        }
				
        if (attachedBody == null)
        {
            return;
        }

		// cast down against the ground layers to find the surface normal
		RaycastHit hit;
		if(Physics.Raycast(transform.position, -transform.up, out hit, rayCastDistance, layerMask))
		{
			hitGround = true;
			normal = hit.normal;
		}
		else
		{
			hitGround = false;
		}
	
		

        //current normal of the object
        Quaternion toGravity = Quaternion.FromToRotation(-transform.up, currentGravity);

        float angle;
        Vector3 axis;
        toGravity.ToAngleAxis(out angle, out axis);
        transform.RotateAround(transform.TransformPoint(relativeFootPosition), axis, angle * Time.smoothDeltaTime * rotateSpeed);

	}
	
	private void FixedUpdate()
	{
        if (attachedBody == null)
        {
            return;
        }


        // Puts this object where the body is before any forces are worked out, so the ray and the
        // rotation follow the body.
        transform.position = attachedBody.position;

		Vector3 surfaceForce = Vector3.zero;
        float maxSourceSqr = 0;
        for (int i = 0; i < gravitySources.Count; i++)
        {
            IGravitySource g = gravitySources[i];
            if (!g.GravityEnabled)
            {
                continue;
            }


            Vector3 surfaceGrav = g.GetGravityForce(attachedBody.transform);

            if (g.CanOrientTo)
            {
                float sourceSqr = surfaceGrav.sqrMagnitude;
                // Of the orientable sources, only the strongest is used; weaker ones are ignored,
                // not added together.
                if (sourceSqr > maxSourceSqr)
                {
                    maxSourceSqr = sourceSqr;
                    surfaceForce = surfaceGrav;
                }
            }
            else
            {
                attachedBody.AddForce(surfaceGrav);
            }
         
        }

        // Surface gravity along the ground normal wins when the ground is hit or no orientable
        // source is strong enough, but only if it is the stronger of the two.
        if (hitGround || maxSourceSqr < .1f)
        {
            Vector3 bodyGrav = normal * gravity;
            float bodySqr = bodyGrav.sqrMagnitude;
            if (bodySqr > maxSourceSqr)
            {
                surfaceForce = bodyGrav;
            }
        }
             
        currentGravity = surfaceForce;

        // Acceleration mode ignores mass, so every body falls at the same rate.
        attachedBody.AddForce(surfaceForce, ForceMode.Acceleration);
	}

    #region Interface Calls

    public override void RegisterGravitySource(IGravitySource source)
    {
        if (!gravitySources.Contains(source))
        {
            gravitySources.Add(source);
        }
    }

    public override void RemoveGravitySource(IGravitySource source)
    {
        if (gravitySources.Contains(source))
        {
            gravitySources.Remove(source);
        }
    }

    public void SetNormal(Vector3 normal)
    {
        this.normal = normal;
    }
    #endregion

}
