/*
 * Checks moving-platform components by placing them side by side and stepping frames while
 * tracking how far each moves. The first test runs 305 frames and checks the following: the
 * movement ranges of three movers, the wheel's spawned children, the alternation of the timed
 * platforms, the rotator's heading, and that riders stay with their platforms. The second test
 * checks that the one-way platform manager reacts only to the player: it moves the chosen platform
 * and removes the others. Rider places a tagged player collider 0.8 units above a platform.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    // The player, standing on the platform.
    static GameObject Rider(GameObject platform)
    {
        // The position from Make is replaced right away by one 0.8 units above the platform.
        GameObject player = Make("Player", 0, 0);
        player.tag = "Player";
        player.transform.position = platform.transform.position + new Vector3(0, 0.8f, 0);
        player.AddComponent<SphereCollider>();
        return player;
    }

    [Fact]
    public void PlatformsMoveBetweenTheirBoundsTravelRoundTakeTurnsAndCarryThePlayer()
    {
        GameObject h = Make("Horizontal", 0, 0);
        h.transform.localScale = new Vector3(2, 1, 1);
        Horizontal_Movement hm = h.AddComponent<Horizontal_Movement>();
        // The platform starts at x = 0 and may go 2 to the left and 1 to the right, so the tracked
        // x range must be exactly -2 to 1.
        hm.distanceLeft = 2;
        hm.distanceRight = 1;
        h.AddComponent<BoxCollider>().isTrigger = true;
        h.AddComponent<MovingPlatformTrigger>();
        GameObject hRider = Rider(h);
        // This platform should move 1 up and 2 down, and the levitator should move 0.5 either way
        // on y.
        Vertical_Movement vm = Make("Vertical", 50, 0).AddComponent<Vertical_Movement>();
        vm.distance_up = 1;
        vm.distance_down = 2;
        Levitate lev = Make("Levitate", 60, 0).AddComponent<Levitate>();
        lev.distance = 0.5f;
        lev.speed = 5;
        Rotator rot = Make("Rotator", 70, 0).AddComponent<Rotator>();
        // The rotator turns at 50 degrees per second about y.
        rot.rotation = new Vector3(0, 50, 0);

        GameObject wheelPlatform = Engine.Prefab("WheelPlatform");
        wheelPlatform.AddComponent<RotatingWheel>().speed = 10;
        // After 8 frames the wheel is expected to hold 8 RotatingWheel children, the first at (99,
        // 1, 0) and the last at (100, 2, 0).
        RotatingWheelController wheel = Make("Wheel", 100, 0).AddComponent<RotatingWheelController>();
        wheel.platform = wheelPlatform;
        wheel.distance = 2;

        GameObject[] steps = { Make("Step0", 200, 0), Make("Step1", 200, 0) };
        // Only Step0 starts active. The states are checked after 155 frames (swapped) and after
        // 305 frames (swapped back).
        steps[1].SetActive(false);
        Make("Timed", 200, 0).AddComponent<TimedPlatforms>().platforms = steps;

        GameObject grav = Make("Grav", 300, 0);
        grav.AddComponent<BoxCollider>().isTrigger = true;
        // The gravity platform starts falling at 5 and carries its own rider.
        grav.AddComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        grav.AddComponent<GravPlatform>();
        GameObject gRider = Rider(grav);

        GameObject[] movers = { h, vm.gameObject, lev.gameObject };
        // Every lo and hi entry starts at 0, so each range also includes the start position.
        float[] lo = new float[3], hi = new float[3];
        void Run(int frames)
        {
            for (int f = 0; f < frames; f++)
            {
                Engine.Frame();
                for (int k = 0; k < 3; k++)
                {
                    Vector3 p = movers[k].transform.position;
                    // Rounding to 3 decimals lets the exact comparisons against the bounds pass
                    // despite float drift. The horizontal mover is tracked on x and the other two
                    // on y.
                    float a = (float)System.Math.Round(k == 0 ? p.x : p.y, 3);
                    lo[k] = Mathf.Min(lo[k], a);
                    hi[k] = Mathf.Max(hi[k], a);
                }
            }
        }

        Run(8);
        RotatingWheel[] wheels = wheel.GetComponentsInChildren<RotatingWheel>();
        Assert.Equal(8, wheels.Length);
        Assert.Equal(new Vector3(99, 1, 0), wheels[0].transform.position);
        Assert.Equal(new Vector3(100, 2, 0), wheels[7].transform.position);
        Run(147);
        Assert.Equal(new[] { false, true }, new[] { steps[0].activeSelf, steps[1].activeSelf });
        Run(150);
        Assert.Equal(new[] { true, false }, new[] { steps[0].activeSelf, steps[1].activeSelf });

        Assert.Equal(new[] { -2f, -2f, -0.5f }, lo);
        Assert.Equal(new[] { 1f, 1f, 0.5f }, hi);
        // 8 + 147 + 150 = 305 frames in all, which this check treats as 6.1 s of rotation.
        Assert.True(Vector3.Distance(Quaternion.Euler(0, 50 * 6.1f, 0) * Vector3.forward, rot.transform.forward) < 1e-3f);
        // By the end the rider sits 0.1 to the left of the horizontal platform's centre.
        Assert.Equal(-0.1f, hRider.transform.position.x - h.transform.position.x, 3);
        Assert.InRange(grav.transform.position.y, -3.11f, -2.99f);
        // The gravity rider stays 0.8 above its platform, so it was carried down with it.
        Assert.Equal(0.8f, gRider.transform.position.y - grav.transform.position.y, 2);
    }

    [Fact]
    public void OneWayPlatformThePlayerStepsOnMovesToItsEndAndTheOthersAreRemoved()
    {
        GameObject manager = Make("OneWay", 0, 0);
        OneWayPlatform[] ps = new OneWayPlatform[3];
        for (int i = 0; i < 3; i++)
        {
            // The three platforms sit at x = 0, 5 and 10 under one manager. Each is meant to rise
            // 10 units at speed 5.
            GameObject p = Make("Platform" + i, i * 5, 0);
            p.transform.SetParent(manager.transform, true);
            p.AddComponent<BoxCollider>().isTrigger = true;
            ps[i] = p.AddComponent<OneWayPlatform>();
            ps[i].endingPosition = new Vector3(i * 5, 10, 0);
            ps[i].speed = 5;
        }
        manager.AddComponent<OneWayPlatformManager>();
        // The rock overlaps platform 0, but it is not the player, so nothing may start moving.
        Make("Rock", 0, 0).AddComponent<SphereCollider>();
        Engine.Run(0.1f);
        Assert.All(ps, p => Assert.False(p == null || p.moving));

        Rider(ps[1].gameObject);
        // A 10-unit climb at speed 5 takes 2 s, so 2.1 s is enough to reach the end, and by then
        // the other two platforms are destroyed.
        Engine.Run(2.1f);
        Assert.True(ps[0] == null && ps[2] == null);
        Assert.Equal(new Vector3(5, 10, 0), ps[1].transform.position);
    }
}
