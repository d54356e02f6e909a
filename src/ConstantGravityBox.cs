/*
 * A trigger volume that gives every receiver the same gravity vector whatever transform is passed
 * in. The vector is computed once in Awake from direction and strength.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ConstantGravityBox : GravitySource {

    private Vector3 gravVector;
    private BoxCollider coll;

    public float gravity = 20;
    public Vector3 direction = new Vector3(0, -1, 0);


    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;

        Gizmos.DrawRay(transform.position, direction.normalized * 20);
    }
	
	// Use this for initialization
	private void Awake () 
    {
        coll = GetComponent<BoxCollider>();
        coll.isTrigger = true;

        // For example, direction (0,-2,0) with gravity 20 gives (0,-20,0); changing either field
        // after Awake has no effect.
        gravVector = direction.normalized * gravity;
	}


    public override Vector3 GetGravityForce(Transform t)
    {
        return gravVector;
    }
	
}
