/*
 * Checks the game's gravity pieces under the stepped engine: spherical and box sources, the
 * SurfaceGravity receiver on the body itself or on a separate controller, GravityModel and
 * GravityPlatform. The helpers build sources with fixed scales and plain bodies with a sphere
 * collider and a rigidbody. Each test runs the engine for a span or for single frames. It then
 * compares the reported gravity, a velocity change, orientation or position against vectors worked
 * out by hand.
 */
using UnityEngine;
using Xunit;

public class GravityTests : GameTest
{
    // Sources are built inactive and then activated, as a scene load does, so Awake sees their fields.
    static GravitySphere Planet(float inner, float max)
    {
        GameObject go = new GameObject("Planet");
        go.SetActive(false);
        // With scale 20 the sphere's edge lies at distance 10, as the falloff test below shows.
        go.transform.localScale = Vector3.one * 20;
        GravitySphere sphere = go.AddComponent<GravitySphere>();
        go.collider.isTrigger = true;
        sphere.RadiusForMaxGravity = inner;
        sphere.MaxGravity = max;
        go.SetActive(true);
        return sphere;
    }

    static ConstantGravityBox Box(Vector3 position, Vector3 direction, float gravity, bool orientable)
    {
        GameObject go = new GameObject("Box");
        go.SetActive(false);
        go.transform.position = position;
        go.transform.localScale = Vector3.one * 30;
        ConstantGravityBox box = go.AddComponent<ConstantGravityBox>();
        box.direction = direction;
        box.gravity = gravity;
        box.isOrientable = orientable;
        go.SetActive(true);
        return box;
    }

    static GameObject Body(Vector3 position)
    {
        GameObject go = new GameObject("Body");
        go.transform.position = position;
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>();
        return go;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Tolerance is a Euclidean distance of 0.001 between the vectors, and the message prints
        // both when it fails.
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
    }

    [Fact]
    public void BodyFollowsThePlanetThenTheBoxItEntersAndTheGroundNormalOnceItLeaves()
    {
        // MaxGravity -20 pulls toward the centre; the body at distance 3 is inside the inner
        // radius 5, so the full 20 applies and the first assertion asks for nearly all of it along
        // the inward direction.
        Planet(5, -20);
        Box(new Vector3(100, 0, 0), Vector3.forward * 2, 30, true);
        GameObject body = Body(new Vector3(3, 0, 0));
        SurfaceGravity surface = body.AddComponent<SurfaceGravity>();

        Engine.Run(0.4f);
        Vector3 toCentre = -body.transform.position.normalized;
        Assert.True(Vector3.Dot(surface.CurrentGravity, toCentre) > 19.9f, surface.CurrentGravity.ToString());
        Assert.True(Vector3.Dot(body.rigidbody.velocity, toCentre) > 5);
        // The body's up turns away from the centre, which at (3,0,0) is +x; 0.7 allows roughly 45
        // degrees of lag.
        Assert.True(Vector3.Dot(body.transform.up, Vector3.right) > 0.7f, body.transform.up.ToString());

        // Inside the orientable box the gravity is its direction (0,0,2) rescaled to strength 30,
        // so the length of the direction vector plays no part.
        body.transform.position = new Vector3(100, 0, 0);
        Engine.Run(0.1f);
        Near(new Vector3(0, 0, 30), surface.CurrentGravity);

        // At x 200 neither source reaches the body, and the gravity falls back to strength 20
        // along (0,-1,0).
        body.transform.position = new Vector3(200, 0, 0);
        Engine.Run(0.1f);
        Near(new Vector3(0, -20, 0), surface.CurrentGravity);
    }

    [Fact]
    public void SphereIsFullInsideItsInnerRadiusFallsOffLinearlyToNothingAtItsEdgeAndIgnoresNearZeroStrength()
    {
        GravitySphere planet = Planet(5, 20);
        Transform probe = new GameObject("Probe").transform;
        // Worked case at distance 6: 20 × (10 − 6) / (10 − 5) = 16; at 2 and 5 the full 20 holds,
        // at 10 and 12 nothing, and a positive strength points away from the centre.
        float[] distance = { 2, 5, 6, 10, 12 };
        float[] strength = { 20, 20, 16, 0, 0 };
        for (int i = 0; i < distance.Length; i++)
        {
            probe.position = new Vector3(0, distance[i], 0);
            Near(new Vector3(0, strength[i], 0), planet.GetGravityForce(probe));
        }
        // A strength of magnitude 0.09 is cut to zero while 0.2 is kept with its sign, so the
        // cut-off lies between them.
        probe.position = new Vector3(0, 2, 0);
        planet.MaxGravity = -0.09f;
        Near(Vector3.zero, planet.GetGravityForce(probe));
        planet.MaxGravity = -0.2f;
        Near(new Vector3(0, -0.2f, 0), planet.GetGravityForce(probe));
    }

    [Fact]
    public void ModelPassesSourcesToItsControllerWhichUsesTheStrongestOrientableOneAndAddsTheOthers()
    {
        GameObject body = Body(Vector3.zero);
        body.AddComponent<GravityModel>();
        GameObject controller = new GameObject("Controller");
        // The controller is built inactive so its Awake already sees attachedBody, as with the
        // sources.
        controller.SetActive(false);
        SurfaceGravity surface = controller.AddComponent<SurfaceGravity>();
        surface.attachedBody = body.rigidbody;
        controller.SetActive(true);
        // Three sources overlap the body at the origin: orientable boxes of strength 30 and 10,
        // and a non-orientable one of strength 5 pointing down.
        Box(Vector3.zero, Vector3.forward, 30, true);
        Box(Vector3.zero, Vector3.right, 10, true);
        Box(Vector3.zero, -Vector3.up, 5, false);

        // After the sources are picked up, one frame's velocity change is measured: (0,-0.1,0.6)
        // matches 30 forward plus 5 down over a 0.02 s step (30 × 0.02 = 0.6, 5 × 0.02 = 0.1),
        // with nothing along x from the weaker orientable box.
        Engine.Run(0.1f);
        Vector3 before = body.rigidbody.velocity;
        Engine.Frame();
        Near(new Vector3(0, 0, 30), surface.CurrentGravity);
        Near(new Vector3(0, -0.1f, 0.6f), body.rigidbody.velocity - before);
    }

    [Fact]
    public void TiltedBodyFallsTowardItsFeetBeforeItFindsGround()
    {
        GameObject body = Body(Vector3.zero);
        // Rolled 90 degrees about z, the body's up is (-1,0,0), so with no source and no ground it
        // falls toward +x at strength 20.
        body.transform.rotation = Quaternion.Euler(0, 0, 90);
        SurfaceGravity surface = body.AddComponent<SurfaceGravity>();
        Engine.Frame();
        Near(new Vector3(20, 0, 0), surface.CurrentGravity);
    }

    [Fact]
    public void PlatformSinksUnderANonOrientableSourceNoFurtherThanItsRangeAndGlidesBackWhenItLeaves()
    {
        GameObject platform = new GameObject("Platform");
        platform.AddComponent<BoxCollider>();
        platform.AddComponent<Rigidbody>();
        platform.AddComponent<GravityPlatform>();
        // The platform sinks under the 100-strength non-orientable push, is not carried up by the
        // far stronger orientable box, and stops near y -10 instead of sinking on.
        ConstantGravityBox push = Box(Vector3.zero, -Vector3.up, 100, false);
        Box(Vector3.zero, Vector3.up, 1000, true);

        Engine.Run(1);
        Assert.InRange(platform.transform.position.y, -10.1f, -9.9f);

        // Moving the push 100 units away takes it out of reach; after 0.2 s the platform is only
        // part way back, between -9.5 and -5, and after another second it is at the origin.
        push.transform.position = new Vector3(100, 0, 0);
        Engine.Run(0.2f);
        Assert.InRange(platform.transform.position.y, -9.5f, -5);
        Engine.Run(1);
        Near(Vector3.zero, platform.transform.position);
    }
}
