/*
 * A spherical gravity source scaled by MaxGravity. Its pull is at full strength within
 * RadiusForMaxGravity, fades linearly to zero at the collider's world radius and is zero beyond
 * that. It also tracks the rigidbodies inside its trigger, so ApplyImpulseForce can push them all
 * at once using that same falloff.
 */
using UnityEngine;
using System.Collections.Generic;


[RequireComponent(typeof(SphereCollider))]
public class GravitySphere : GravitySource {

    private List<Rigidbody> objectsWithinGravity;

    public float RadiusForMaxGravity;
    private float actualRadius;

    private float radiusForMaxGravSqr;
    private float actualRadiusSqr;

    private SphereCollider coll;

    public float MaxGravity = 20;

    // Use this for initialization
    private void Awake()
    {
        objectsWithinGravity = new List<Rigidbody>();
        coll = GetComponent<SphereCollider>();

        Vector3 scale = transform.lossyScale;
        // The world radius uses the largest axis of lossyScale; for example, radius 0.5 at scale
        // (10,10,4) gives 5.
        actualRadius = coll.radius * Mathf.Max(scale.x, scale.y, scale.z);
        actualRadiusSqr = actualRadius * actualRadius;
        radiusForMaxGravSqr = RadiusForMaxGravity * RadiusForMaxGravity;
    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);

        if (!objectsWithinGravity.Contains(other.rigidbody))
        {
            objectsWithinGravity.Add(other.rigidbody);
        }

    }

    protected override void OnTriggerExit(Collider other)
    {
        base.OnTriggerExit(other);
        if (objectsWithinGravity.Contains(other.rigidbody))
        {
            objectsWithinGravity.Remove(other.rigidbody);
        }
    }


    public override Vector3 GetGravityForce(Transform t)
    {
        // Strengths smaller than 0.1 in size return zero force.
        if (Mathf.Abs(MaxGravity) < .1f)
        {
            return Vector3.zero;
        }

        return NormalizedGravityVector(t) * MaxGravity;  
    }


    private Vector3 NormalizedGravityVector(Transform t)
    {
        // diff points from the center out to the target, so a positive MaxGravity pushes outward
        // and a negative one pulls inward.
        Vector3 diff = t.position - transform.position;
        float distSqr = diff.sqrMagnitude;

        if (distSqr <= radiusForMaxGravSqr)
        {
            return diff.normalized;
        }
        else if (distSqr >= actualRadiusSqr)
        {
            return Vector3.zero;
        }
        else
        {
            float dist = Mathf.Sqrt(distSqr);
            // For example, with RadiusForMaxGravity 2, a world radius of 6 and a distance of 4,
            // the factor is 1 - 2/4 = 0.5.
            return diff.normalized * (1 - (dist - RadiusForMaxGravity)/(actualRadius - RadiusForMaxGravity));
        }

    }

    // Push every body inside the sphere along the gravity direction, dropping bodies that no longer exist
    public void ApplyImpulseForce(float force, bool resetVelocities)
    {
        for (int i = 0; i < objectsWithinGravity.Count; i++)
        {
            Rigidbody body = objectsWithinGravity[i];
            if (body)
            {
                if (resetVelocities)
                {
                    body.velocity = Vector3.zero;
                }

                // deflected enemy projectiles become part of the environment
                if (body.gameObject.layer == Layers.EnemyProjectile)
                {
                    body.gameObject.layer = Layers.Environment;
                }

                Vector3 impulse = force * NormalizedGravityVector(body.transform);
                body.AddForce(impulse);
            }
            else
            {
                // A destroyed body is removed and i is stepped back, so the entry that shifts into
                // slot i is not skipped.
                objectsWithinGravity.RemoveAt(i);
                i--;
            }
        }
    }




}
