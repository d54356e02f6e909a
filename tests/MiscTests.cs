/*
 * Exercises hazards, collectibles, the skill tree, music and the event manager by building
 * GameObjects in code and asserting on what happens. Engine calls advance simulated time: Frame
 * steps once, Run steps for a span of seconds, Load opens a scene. Each test sets up its objects,
 * runs time in stages, and checks positions, velocities, lifetimes, PlayerPrefs keys or received
 * events between stages. Destroyed objects are detected with Unity's overloaded null comparison.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    [Fact]
    public void HazardsBounceChaseAndPushTiltTowardTheMouseAndRemoveTheirObjectsInTime()
    {
        // The player starts 100 units below everything, so no hazard sees it until it is moved
        // next to the chaser.
        GameObject player = Make("Player", 0, -100);
        player.tag = "Player";
        player.AddComponent<SphereCollider>();
        GameObject pad = Make("Pad", 10, 0);
        // The pad is rotated 90 degrees about z, which turns its up axis to -x, and the ball
        // starts inside it moving down at 5. The test expects the ball to leave along -x at speed
        // 30.
        pad.transform.localScale = new Vector3(1, 2, 1);
        pad.transform.rotation = Quaternion.Euler(0, 0, 90);
        pad.AddComponent<BoxCollider>().isTrigger = true;
        pad.AddComponent<SpringPad>();
        GameObject ball = Make("Ball", 10, 0);
        ball.AddComponent<SphereCollider>();
        Rigidbody ballBody = ball.AddComponent<Rigidbody>();
        ballBody.velocity = new Vector3(0, -5, 0);
        // The chaser's trigger sphere of radius 5 is its leash: it must stay at (0, 50, 0) until
        // the player is moved inside it.
        GameObject chaser = Make("Chaser", 0, 50);
        SphereCollider leash = chaser.AddComponent<SphereCollider>();
        leash.isTrigger = true;
        leash.radius = 5;
        chaser.AddComponent<FollowPlayer>();
        GameObject spike = Make("Spike", 0, 200);
        // Turning 90 degrees about y points the spike's forward along +x, which is where its
        // velocity x of 2 is checked.
        spike.transform.rotation = Quaternion.Euler(0, 90, 0);
        Rigidbody spikeBody = spike.AddComponent<Rigidbody>();
        spike.AddComponent<SurfaceGravity>();
        spike.AddComponent<SpikeBallMove>();
        // Both timers are 0.5 s. They must still exist at 0.42 s and be gone by 0.62 s.
        Disappear gone = Make("Gone", 0, 0).AddComponent<Disappear>();
        gone.duration = 0.5f;
        DestroyObject doomed = Make("Doomed", 0, 0).AddComponent<DestroyObject>();
        doomed.time = 0.5f;
        GameObject sphere = Make("Sphere", 0, 0);
        sphere.AddComponent<ShrinkingSphere>();
        GameObject window = Make("Window", 0, 0);
        window.transform.rotation = Quaternion.Euler(0, 180, 0);
        window.AddComponent<TiltWindow>();
        // The window is only checked at the very end, after about 1.22 s in total, to give its
        // tilt time to settle.
        Engine.MoveMouse(new Vector3(1920, 1080, 0));

        Engine.Run(0.2f);
        Assert.Equal(new Vector3(-30, 0, 0), ballBody.velocity);
        // The player is still out of range, so the chaser has not moved.
        Assert.Equal(new Vector3(0, 50, 0), chaser.transform.position);
        Assert.Equal(2f, spikeBody.velocity.x, 3);
        // The shrinking sphere is expected to be at scale 0.4 after 0.2 s and destroyed by 0.42 s.
        Assert.Equal(0.4f, sphere.transform.localScale.x, 3);

        // The player is now 5 units from the chaser's centre, at the edge of its leash.
        player.transform.position = new Vector3(5, 50, 0);
        Engine.Run(0.22f);
        Assert.Equal(0.425f, chaser.transform.position.x, 3);
        // Unity's == reports destroyed objects as null, so these comparisons check which objects
        // were removed.
        Assert.True(sphere == null && gone != null && doomed != null);
        Engine.Run(0.2f);
        Assert.True(gone == null && doomed == null);
        Engine.Run(0.6f);
        // The expected facing is the base 180-degree turn followed by a tilt of -3 about x and 5
        // about y.
        Vector3 tilted = Quaternion.Euler(0, 180, 0) * Quaternion.Euler(-3, 5, 0) * Vector3.forward;
        Assert.True(Vector3.Distance(tilted, window.transform.forward) < 0.01f);
    }
}

public class CollectibleTests : GameTest
{
    /// <summary>
    /// Creates a trigger sphere at (x, 0, 0) named after T, carrying collectible T.
    /// </summary>
    static T Item<T>(float x) where T : AbstractCollectible
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<SphereCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    [Fact]
    public void PlayerTouchRemovesCollectiblesAndAGemShrinksAwayFirst()
    {
        GameObject player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<SphereCollider>();
        // All three items share the player's position at the origin, while the fourth item sits 20
        // units away so that it is never touched.
        AbstractCollectible[] items = { Item<ExampleCollectible>(0), Item<GemCollectible>(0), Item<HealthCollectible>(0) };
        AbstractCollectible untouched = Item<ExampleCollectible>(20);
        Engine.Frame();
        // After one frame the example and health items are destroyed on contact. The gem survives
        // so that it can shrink first.
        Assert.True(items[0] == null && items[1] != null && items[2] == null && untouched != null);
        Assert.Equal(new[] { Collectible.Example, Collectible.Gem, Collectible.Health }, items.Select(i => i.Type));
        Assert.Equal(new[] { "ExampleName", "Gem", "HealthCollectible" }, items.Select(i => i.Name));
        Engine.Run(0.2f);
        // The gem is at half scale 0.2 s after the touch and is gone by 0.5 s.
        Assert.Equal(0.5f, items[1].transform.localScale.x, 3);
        Engine.Run(0.3f);
        Assert.True(items[1] == null);
    }
}

public class SkillTreeTests : GameTest
{
    [Fact]
    public void SkillTreeReadsBoughtNodesFromPrefsSavesBuyAndSellAndSumsEffects()
    {
        // The bought flag is stored under "SkillTree_" plus the node id and is set before any
        // scene loads, so the tree must read it when it is built.
        PlayerPrefs.SetInt("SkillTree_MAXHP_SECOND", 1);
        Engine.Load("splash");
        Engine.Load("titleScreen");
        SkillTree tree = SkillTree.instance;
        SkillTreeNode second = tree.GetNode("MAXHP_SECOND"), charge = tree.GetNode("THROWCHARGE_FIRST");
        Assert.True(second.isBought && !tree.GetNode("MAXHP_FIRST").isBought);
        // Buy writes 1 to the node's key and Sell writes 0.
        tree.GetNode("MAXHP_W1").Buy();
        charge.Buy();
        second.Sell();
        Assert.Equal(1, PlayerPrefs.GetInt("SkillTree_MAXHP_W1"));
        // The default of 5 returns 0 only if the key exists with value 0, proving that Sell
        // overwrote it rather than leaving it unset.
        Assert.Equal(0, PlayerPrefs.GetInt("SkillTree_MAXHP_SECOND", 5));
        // After the sale only MAXHP_W1 counts towards MAXHP, contributing 1. THROWCHARGE_FIRST
        // contributes 20.
        Assert.Equal(1f, tree.GetTotalEffectValue(SkillTreeNode.Effect.MAXHP));
        Assert.Equal(20f, tree.GetTotalEffectValue(SkillTreeNode.Effect.THROWCHARGESPEED));
        Assert.Equal("Throw Charge +20", charge.GetHeader());
        Assert.Equal("Increases the rate at which your sword throw charges", charge.GetBody());
        Assert.Equal("Maximum HP +1", second.GetHeader());
        Assert.Equal("Increases maximum HP by 1 points", second.GetBody());
    }

    [Fact]
    public void ClearingTheSkillTreeSellsEveryBoughtNode()
    {
        PlayerPrefs.SetInt("SkillTree_MAXHP_FIRST", 1);
        Engine.Load("splash");
        SkillTree.instance.GetNode("THROWCHARGE_FIRST").Buy();
        SkillTree.instance.ClearSkillTree();
        Assert.Equal(0f, SkillTree.instance.GetTotalEffectValue(SkillTreeNode.Effect.MAXHP));
        Assert.Equal(0f, SkillTree.instance.GetTotalEffectValue(SkillTreeNode.Effect.THROWCHARGESPEED));
        // A sum of 0 means both keys were reset, including the one seeded before the scene loaded.
        Assert.Equal(0, PlayerPrefs.GetInt("SkillTree_MAXHP_FIRST") + PlayerPrefs.GetInt("SkillTree_THROWCHARGE_FIRST"));
    }

    [Fact]
    public void SkillNodeFindsDeepIdsGivesNullForMissingOnesAndActivatesOnlyDirectChildren()
    {
        // Four identical nodes with ids 0 to 3, linked as 0→1, 0→2 and 1→3, so id 3 is a
        // grandchild of node 0.
        SkillNode[] n = Enumerable.Range(0, 4).Select(id => new SkillNode(id, NodeType.MaxHealth, 1, 0, 1)).ToArray();
        n[0].AddChild(n[1]);
        n[0].AddChild(n[2]);
        n[1].AddChild(n[3]);
        Assert.Same(n[3], n[0].GetByID(3));
        Assert.Same(n[2], n[0].GetByID(2));
        Assert.Null(n[0].GetByID(9));
        // Activate marks only node 0 as activated and enables only its direct children. The
        // grandchild stays disabled and the children are not activated.
        n[0].Activate();
        Assert.True(n[0].activated && n[1].enabled && n[2].enabled);
        Assert.False(n[3].enabled || n[1].activated);
    }
}

public class MusicTests : GameTest
{
    [Fact]
    public void MusicPlaysLoopedAtHalfVolumeAndPausesWhileTimeIsStopped()
    {
        // Splash is loaded first and run for a frame before LevelSelect, as in the other scene
        // tests.
        Engine.Load("splash");
        Engine.Frame();
        Engine.Load("LevelSelect");
        Engine.Frame();
        AudioSource music = Program.Named("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("LevelSelectMusic", music.clip.name);
        Assert.Equal(0.5f, music.volume);
        // With time scale 0 the music must pause, and it must resume once the scale is back to 1.
        Time.timeScale = 0;
        Engine.Frame();
        Assert.False(music.isPlaying);
        Time.timeScale = 1;
        Engine.Frame();
        Assert.True(music.isPlaying);
    }
}

public class EventManagerTests : GameTest
{
    /// <summary>
    /// Records every event it receives, and if joiner is set, registers joiner with the manager
    /// while an event is being delivered.
    /// </summary>
    class Listener : MonoBehaviour, IEventReceiver
    {
        public List<AbstractEvent> heard = new List<AbstractEvent>();
        public Listener joiner;

        public void HandleEvent(AbstractEvent e)
        {
            heard.Add(e);
            if (joiner != null)
            {
                EventManager.instance.Register(joiner);
            }
        }
    }

    /// <summary>
    /// Builds a gate with id 1. It carries a collider and a renderer alongside the Gate component.
    /// </summary>
    static Gate MakeGate(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        Gate gate = go.AddComponent<Gate>();
        gate.id = 1;
        return gate;
    }

    [Fact]
    public void BroadcastDropsDestroyedReceiversAndReachesOnesRegisteredDuringIt()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        // Both gates have id 1. The old one is destroyed before any broadcast, so delivery must
        // skip it.
        Gate old = MakeGate("OldGate"), gate = MakeGate("Gate");
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        listener.joiner = new GameObject("Joiner").AddComponent<Listener>();
        EventManager.instance.Register(listener);
        Engine.Frame();
        Object.Destroy(old.gameObject);
        Engine.Frame();

        // Only id 1 matches the gates, so the first event opens the remaining gate and the second
        // matches none.
        OpenGateEvent first = new OpenGateEvent(1), second = new OpenGateEvent(2);
        EventManager.instance.BroadcastEvent(first);
        EventManager.instance.BroadcastEvent(second);
        Assert.True(gate.IsOpen);
        Assert.Equal(new AbstractEvent[] { first, second }, listener.heard);
        // The joiner is registered during the first delivery, and again during the second. It is
        // expected to have received only the second event, and only once.
        Assert.Single(listener.joiner.heard, second);
    }
}
