/*
 * A platform pushed by the forces of every enabled, non-orientable gravity source registered with
 * it, kept within constraintDistance below its start height. With no enabled source it turns
 * kinematic and drifts back toward its start point at recoverSpeed. Sources join and leave through
 * GravitySource trigger callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GravityPlatform : GravityReceiver {

	private List<IGravitySource> gravitySources;
    public float recoverSpeed = 20f;
    public float constraintDistance = 10;
    private Vector3 target;

    private float maxHeight;
    private float minHeight;

	private void Start()
	{
		gravitySources = new List<IGravitySource>();

        // The return target is in world space, while the height limits use local y; for example,
        // local y 4 with constraintDistance 10 gives a range of -6 to 4.
        target = transform.position;


        maxHeight = transform.localPosition.y;
        minHeight = maxHeight - constraintDistance;
	}
	
	private void FixedUpdate()
	{
		bool hasGravity = false;

		// Add up the gravity for all the surface sources
		for(int i = 0; i < gravitySources.Count; i++)
		{
			IGravitySource source = gravitySources[i];
			if(!source.GravityEnabled)
			{
				continue;
			}
            Vector3 grav = source.GetGravityForce(transform);
            rigidbody.AddForce(grav);
           

			hasGravity = true;
            rigidbody.isKinematic = false;
			
		}
		
		if(!hasGravity)
		{
			//slowly burp back up
            rigidbody.isKinematic = true;
            // This uses fixedDeltaTime, so a recoverSpeed of 20 moves the platform at most 20
            // units per second.
            transform.position = Vector3.MoveTowards(transform.position, target, Time.fixedDeltaTime * recoverSpeed);
		}
        else
        {


            // clamp the position
            Vector3 pos = transform.localPosition;
            float clampedY = Mathf.Clamp(pos.y, minHeight, maxHeight);

            if (clampedY != pos.y)
            {
                rigidbody.velocity = Vector3.zero;
                transform.localPosition = new Vector3(pos.x, clampedY, pos.z);
            }
        }


	
	}

    public override void RegisterGravitySource(IGravitySource source)
    {
        // Only non-orientable sources are kept; orientable ones and duplicates are ignored.
        if (!source.CanOrientTo && !gravitySources.Contains(source))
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

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawRay(transform.position, constraintDistance * -transform.up);
    }
}
