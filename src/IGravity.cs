/*
 * Receivers register and remove gravity sources, which each give a force per transform.
 */
using UnityEngine;
 
public interface IGravityReceiver {
	void RegisterGravitySource(IGravitySource source);
	void RemoveGravitySource(IGravitySource source);
}

public interface IGravitySource {
	bool CanOrientTo { get; }
	bool GravityEnabled { get; set;}
	Vector3 GetGravityForce(Transform t);
}
