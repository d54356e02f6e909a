/*
 * A platform that moves under physics between its start height and 3 units below it. At either
 * limit it turns kinematic and is nudged back inside at 0.15 units per second. A Player in its
 * trigger is shifted by the platform's own displacement.
 */
using UnityEngine;

public class GravPlatform : MonoBehaviour 
{	
	private Vector3 lastPosition;
	float maxHeight;
	float minHeight;
	float moveSpeed;

	public void Start () 
	{
		moveSpeed = .15f;
		maxHeight = transform.position.y;
		minHeight = maxHeight - 3.0f;
		lastPosition = transform.position;
	}
	
	public void FixedUpdate () 
	{
		// This is recorded before the move, so OnTriggerStay carries the player by this step's
		// displacement.
		lastPosition = transform.position;

		if (transform.position.y >= maxHeight)
		{
			rigidbody.isKinematic = true;
			transform.position -= transform.up * moveSpeed * Time.deltaTime;
		}
		else if(transform.position.y <= minHeight)
		{
			rigidbody.isKinematic = true;
			transform.position += transform.up * moveSpeed * Time.deltaTime;
		}
		else
		{
			rigidbody.isKinematic = false;
		}
	}
	
	public void OnTriggerStay(Collider collider)
	{
		MoveObject(collider.gameObject);

	}

	public void MoveObject(GameObject target)
	{
		if(target.tag.Equals("Player"))
		{
			target.transform.Translate(transform.position - lastPosition, Space.World);
		}
	}
}
