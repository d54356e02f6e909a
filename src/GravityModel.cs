/*
 * A receiver that passes register and remove calls straight to Controller, which SurfaceGravity
 * sets in its Start.
 */
using UnityEngine;

public class GravityModel : GravityReceiver {

    public SurfaceGravity Controller
    {
        get;
        set;
    }

    public override void RegisterGravitySource(IGravitySource source)
    {
        Controller.RegisterGravitySource(source);
    }

    public override void RemoveGravitySource(IGravitySource source)
    {
        Controller.RemoveGravitySource(source);
    }
}
