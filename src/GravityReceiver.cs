/*
 * The base receiver: its register and remove calls only print a message, and GravityModel,
 * GravityPlatform and SurfaceGravity override both.
 */
using UnityEngine;

public class GravityReceiver : MonoBehaviour, IGravityReceiver {

    public virtual void RegisterGravitySource(IGravitySource source)
    {
        print("Called virtual version");
    }

    public virtual void RemoveGravitySource(IGravitySource source)
    {
        print("Called virtual version");
    }
}
