/*
 * Tests sword throwing, recall, gravity bursts and melee swings on a player rig built by Rig
 * inside Level1. Rig adds a voice object, a hand with an animator, a hitbox and the thrower, and
 * wires a Sword prefab assembled from controller and model parts. The tests drive input through
 * Press, Release and Tap. They read back the thrown SwordModel, enemy health and velocity, the
 * animator's trigger list, and the clip names played as one-shots. One test calls SwordModel's
 * non-public OnCollisionEnter through reflection with a hand-made Collision.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SwordTests : GameTest
{
    /// <summary>
    /// Parents with worldPositionStays false, so the child sits at its parent's origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // The player's hand and the sword prefab, added to a level's player as a scene would hold them.
    internal static PlayerSwordThrow Rig()
    {
        Engine.Load("Level1");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject voice = Child(player, "Voice");
        voice.AddComponent<AudioSource>();
        // The player's voice plays the Swing clip, which the swing tests count.
        voice.AddComponent<PlayerSound>().swingClip = new AudioClip { name = "Swing" };

        GameObject sword = Engine.Prefab("Sword");
        GameObject controller = Child(sword, "Controller");
        Child(controller, "RepulsionEffect").AddComponent<ParticleSystem>();
        Child(controller, "AttractionEffect").AddComponent<ParticleSystem>();
        GameObject model = Child(sword, "Model");
        sword.AddComponent<AudioSource>();
        SwordSound sound = sword.AddComponent<SwordSound>();
        sound.throwClip = new AudioClip { name = "Throw" };
        sound.burstClip = new AudioClip { name = "Burst" };
        sound.landClip = new AudioClip { name = "Land" };
        controller.AddComponent<SwordController>();
        controller.AddComponent<GravitySphere>().RadiusForMaxGravity = 1;
        // No collider is added to the controller here, so one of its components must have added
        // the SphereCollider that this cast expects.
        controller.collider.isTrigger = true;
        ((SphereCollider)controller.collider).radius = 3;
        // SurfaceGravity acts on the model's body, not the controller's.
        controller.AddComponent<SurfaceGravity>().attachedBody = model.AddComponent<Rigidbody>();
        model.AddComponent<BoxCollider>();
        model.AddComponent<SwordModel>();

        GameObject hand = new GameObject("Hand");
        // The hand stays inactive until swordCollider, swordHeldByPlayer and swordPrefab are
        // assigned, so its components first run with those set.
        hand.SetActive(false);
        hand.transform.SetParent(player.transform, false);
        hand.AddComponent<Animator>();
        GameObject hitbox = Child(hand, "Hitbox");
        // The hitbox sits one unit in front of the hand.
        hitbox.transform.localPosition = Vector3.forward;
        hitbox.AddComponent<BoxCollider>().isTrigger = true;
        SwordCollider blade = hitbox.AddComponent<SwordCollider>();
        blade.damage = 1;
        blade.knockback = 1;
        hand.AddComponent<SwordAttack>().swordCollider = hitbox;
        PlayerSwordThrow thrower = hand.AddComponent<PlayerSwordThrow>();
        thrower.swordHeldByPlayer = hand.AddComponent<MeshRenderer>();
        thrower.swordPrefab = sword;
        hand.SetActive(true);
        Engine.Frame();
        return thrower;
    }

    /// <summary>
    /// Builds a Ghost enemy on the NPC layer with 2 health, scaled to size.
    /// </summary>
    internal static EnemyBase Enemy(Vector3 position, float size)
    {
        GameObject enemy = new GameObject("Enemy");
        enemy.layer = Layers.NPC;
        enemy.transform.position = position;
        enemy.transform.localScale = Vector3.one * size;
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Rigidbody>();
        EnemyBase foe = enemy.AddComponent<EnemyBase>();
        foe.type = ActorType.Ghost;
        foe.health = 2;
        return foe;
    }

    /// <summary>
    /// Names of the clips played as one-shots through the sword's AudioSource, in the order played.
    /// </summary>
    static IEnumerable<string> Sounds()
    {
        return Object.FindObjectOfType<SwordSound>().audio.oneShots.Select(c => c.name);
    }

    [Fact]
    public void ChargedThrowSticksInTheGroundAndComesBackOnTheNextPress()
    {
        PlayerSwordThrow hand = Rig();
        GameObject wall = new GameObject("Wall");
        wall.layer = Layers.Ground;
        wall.transform.position = new Vector3(0, 6, 10);
        // The wall is 2 deep and centred at z = 10, so its near face is at z = 9, where the sword
        // should stick.
        wall.transform.localScale = new Vector3(20, 20, 2);
        wall.AddComponent<BoxCollider>();

        Engine.Press("SwordThrow");
        Engine.Run(0.2f);
        LineRenderer arc = hand.GetComponent<LineRenderer>();
        // While the throw is charging, the arc preview is drawn. On release it is hidden, along
        // with the held sword.
        Assert.True(arc.enabled);
        Engine.Release("SwordThrow");
        Engine.Frame();
        Assert.False(arc.enabled);
        Assert.False(hand.swordHeldByPlayer.enabled);

        Engine.Run(1);
        SwordModel sword = Object.FindObjectOfType<SwordModel>();
        Assert.True(sword.rigidbody.isKinematic);
        Assert.Equal(9, sword.transform.position.z, 3);
        Assert.Equal(new[] { "Throw", "Land" }, Sounds());

        // A second press recalls the sword: the held copy shows again and the thrown one is
        // deactivated.
        Tap("SwordThrow");
        Assert.True(hand.swordHeldByPlayer.enabled);
        Assert.False(sword.gameObject.activeSelf);
    }

    [Fact]
    public void ThrownSwordHurtsTheEnemyItHitsAndRidesItUntilItDies()
    {
        Rig();
        // The enemy stands in the path of a short, quick throw.
        EnemyBase foe = Enemy(new Vector3(0, 3.4f, 5), 2);
        GameObject enemy = foe.gameObject;

        Tap("SwordThrow");
        Engine.Run(0.2f);
        SwordModel sword = Object.FindObjectOfType<SwordModel>();
        // One hit takes health from 2 to 1 and pushes the enemy along +z at more than 5. The
        // sword's collider turns off while it is embedded.
        Assert.Equal(1, foe.health);
        Assert.True(enemy.rigidbody.velocity.z > 5, enemy.rigidbody.velocity.ToString());
        Assert.False(sword.collider.enabled);
        Vector3 offset = sword.transform.position - enemy.transform.position;
        Engine.Run(0.2f);
        // The sword keeps the same offset from the moving enemy, so it rides along.
        Assert.Equal(offset, sword.transform.position - enemy.transform.position);

        foe.Die();
        // Within 0.04 s of the death the sword is a normal physics body again.
        Engine.Run(0.04f);
        Assert.False(sword.rigidbody.isKinematic);
        Assert.True(sword.collider.enabled);
    }

    [Fact]
    public void ChargeStopsAtMaxChargeForceInThePreviewAndTheThrow()
    {
        PlayerSwordThrow hand = Rig();
        Engine.Press("SwordThrow");
        Engine.Run(2);
        // The aim is (0, 1, 2) normalised. Holding for 2 s caps the charge, so the release speed
        // is 100 along that aim, and preview point 10 lies at aim × 50 shifted down by 2.5.
        Vector3 aim = new Vector3(0, 1, 2).normalized;
        Vector3 preview = hand.GetComponent<LineRenderer>().positions[10];
        Assert.True(Vector3.Distance(aim * 50 + new Vector3(0, -2.5f, 0), preview) < 1e-3f, preview.ToString());
        Engine.Release("SwordThrow");
        Engine.Frame();
        Vector3 velocity = Object.FindObjectOfType<SwordModel>().rigidbody.velocity;
        Assert.True(Vector3.Distance(aim * 100, velocity) < 1e-3f, velocity.ToString());
    }

    [Fact]
    public void GravityBurstPushesBodiesOutAndTurnsEnemyProjectilesIntoEnvironment()
    {
        Rig();
        GameObject shot = new GameObject("Shot");
        shot.layer = Layers.EnemyProjectile;
        // An enemy projectile 2 units along +x from the player.
        shot.transform.position = new Vector3(2, 1, 0);
        shot.AddComponent<SphereCollider>();
        shot.AddComponent<Rigidbody>();

        Engine.Press("SwordGravity");
        Engine.Run(0.2f);
        Engine.Release("SwordGravity");
        Engine.Frame();
        // The burst moves the projectile to the Environment layer and pushes it outward along +x.
        // Only the Burst clip plays.
        Assert.Equal(Layers.Environment, shot.layer);
        Assert.True(shot.rigidbody.velocity.x > 1, shot.rigidbody.velocity.ToString());
        Assert.Equal(new[] { "Burst" }, Sounds());
    }

    [Fact]
    public void StuckSwordPointsAlongTheAverageOfItsContactNormals()
    {
        GameObject holder = new GameObject("Sword");
        holder.AddComponent<AudioSource>();
        holder.AddComponent<SwordSound>();
        GameObject model = new GameObject("Model");
        model.transform.SetParent(holder.transform, false);
        model.AddComponent<BoxCollider>();
        model.AddComponent<Rigidbody>();
        SwordModel sword = model.AddComponent<SwordModel>();
        GameObject ground = new GameObject("Ground");
        ground.layer = Layers.Ground;
        Engine.Frame();

        // Two contacts: one at the origin facing up and one at x = 2 facing right.
        Collision hit = new Collision
        {
            collider = ground.AddComponent<BoxCollider>(),
            contacts = new[]
            {
                new ContactPoint { point = new Vector3(0, 0, 0), normal = Vector3.up },
                new ContactPoint { point = new Vector3(2, 0, 0), normal = Vector3.right },
            }
        };
        // The handler is non-public, so reflection is the only way to hand it this Collision.
        typeof(SwordModel).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sword, new object[] { hit });

        Vector3 blade = model.transform.rotation * Quaternion.Euler(-90, 0, 0) * Vector3.forward;
        // The averaged normal is (1, 1, 0)/√2. The model's local up, which is forward rotated by
        // -90 degrees about x, must point against it, into the surface.
        Assert.True(Vector3.Distance(blade, -new Vector3(1, 1, 0).normalized) < 1e-3f, blade.ToString());
        // The model moves to the mean contact point, (0 + 2)/2 = 1 on x.
        Assert.Equal(new Vector3(1, 0, 0), model.transform.position);
    }
}

public class SwordSwingTests : GameTest
{
    [Fact]
    public void SwingsHurtAndKnockBackTheEnemyTheyTouchUntilItDies()
    {
        PlayerSwordThrow hand = SwordTests.Rig();
        EventLog listener = EventLog.Listen();
        // The foe stands within the hitbox, one unit ahead of the hand. The bystander, 5 units to
        // the side, must stay untouched.
        EnemyBase foe = SwordTests.Enemy(new Vector3(0, 1, 1.6f), 1);
        GameObject enemy = foe.gameObject;
        EnemyBase bystander = SwordTests.Enemy(new Vector3(5, 1, 0), 1);

        Tap("SwordAttack");
        Engine.Frame();
        Assert.Equal(1, foe.health);
        // With knockback 1, one hit leaves the foe moving at (0, 0, 1) and broadcasts a single
        // event.
        Assert.Equal(new Vector3(0, 0, 1), enemy.rigidbody.velocity);
        Assert.Single(listener.heard);

        // Waiting 0.3 s lets the first swing end. The left mouse button then also swings and kills
        // the foe, and the third event heard is its Ghost death.
        Engine.Run(0.3f);
        Tap("mouse 0");
        Engine.Frame();
        Assert.True(enemy == null);
        Assert.Equal(ActorType.Ghost, Assert.IsType<ActorDeathEvent>(listener.heard[2]).type);
        Assert.Equal(2, bystander.health);
        // Each of the two swings plays Swing through the player's voice.
        Assert.Equal(new[] { "Swing", "Swing" }, hand.transform.parent.GetComponentInChildren<PlayerSound>().audio.oneShots.Select(c => c.name));
    }

    [Fact]
    public void HitboxLivesAQuarterSecondAndNoSwingStartsMeanwhileOrWhileTheSwordIsThrown()
    {
        PlayerSwordThrow hand = SwordTests.Rig();
        GameObject hitbox = hand.transform.Find("Hitbox").gameObject;
        List<string> triggers = hand.GetComponent<Animator>().triggers;

        Tap("SwordAttack");
        Engine.Run(0.2f);
        // A tap 0.2 s into a swing is ignored: the hitbox is still active, and it is gone by 0.3 s
        // after a single Swing trigger.
        Tap("SwordAttack");
        Assert.True(hitbox.activeSelf);
        Engine.Run(0.1f);
        Assert.False(hitbox.activeSelf);
        Assert.Equal(new[] { "Swing" }, triggers);

        Tap("SwordThrow");
        Engine.Frame();
        // With the sword thrown, a swing tap adds no trigger and does not show the hitbox.
        Tap("SwordAttack");
        Assert.False(hitbox.activeSelf);
        Assert.Equal(new[] { "Swing", "Throw" }, triggers);
    }
}
