/*
 * Moves a Player-tagged object standing in its trigger by this object's movement since the last
 * Update, and sets hitPlayer once that has happened.
 */
using UnityEngine;

public class MovingPlatformTrigger : MonoBehaviour 
{
	private Vector3 lastPosition;
	
	[HideInInspector]
	public bool hitPlayer;
	
	public void Start()
	{
		lastPosition = transform.position;
		hitPlayer = false;
	}
	
	public void Update () 
	{
		lastPosition = transform.position;
	}

	public void OnTriggerStay(Collider collider)
	{
		MoveObject(collider.gameObject);
	}
	
	public void MoveObject(GameObject target)
	{
		if(target.tag.Equals("Player") == true)
		{
			target.transform.Translate(transform.position - lastPosition, Space.World);
			hitPlayer = true;
		}
	}
}
