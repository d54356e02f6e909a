/*
 * The base gravity source returns a zero force. Entering or leaving its trigger registers it with,
 * or removes it from, any GravityReceiver on the other collider. Subclasses override
 * GetGravityForce, and CanOrientTo decides how receivers treat the source.
 */
using UnityEngine;


public class GravitySource : MonoBehaviour, IGravitySource
{
		public bool isOrientable = true;
		public bool gravityEnabled = true;

        public virtual Vector3 GetGravityForce(Transform t)
        {
            return Vector3.zero;

		}

		public virtual bool CanOrientTo
		{
			get
			{
				return isOrientable;
			}
		}

		public virtual bool GravityEnabled
		{
			get
			{
				return gravityEnabled;
			}
			set
			{
				gravityEnabled = value;
			}
		}

		protected virtual void OnTriggerEnter(Collider other)
		{
			GravityReceiver r = other.GetComponent<GravityReceiver>();
			// Unity's object truth test skips colliders that have no GravityReceiver.
			if(r)
			{
				r.RegisterGravitySource(this);
			}
		}
		
		protected virtual void OnTriggerExit(Collider other)
		{
			GravityReceiver r = other.GetComponent<GravityReceiver>();
			if(r)
			{
				r.RemoveGravitySource(this);
			}
		}
}
