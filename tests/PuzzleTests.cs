/*
 * Covers three kinds of puzzle by building their objects directly and driving them with events,
 * time and player steps. The three are the light puzzle, the toggle-switch gate, and the level
 * puzzles (collectible spawner, land platforms, guess grid, rotating cube). LightLog listens on
 * the EventManager and keeps the ids of LightChangedEvent in order, which lets the tests follow
 * which light is lit. LightPuzzleTests.MakeGate and LevelPuzzleTests' Player, Box and Step are
 * shared: the switch-gate tests build on them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Stands in for the scene's lights: records the id of each LightChangedEvent.
public class LightLog : MonoBehaviour, IEventReceiver
{
    public List<int> lit = new List<int>();

    public void HandleEvent(AbstractEvent e)
    {
        // Any other event type is ignored.
        LightChangedEvent changed = e as LightChangedEvent;
        if (changed != null)
        {
            lit.Add(changed.id);
        }
    }
}

public class LightPuzzleTests : GameTest
{
    Gate gate;
    LightLog log;

    /// <summary>
    /// Also used by SwitchGateTests for gates 1 and 2.
    /// </summary>
    internal static Gate MakeGate(int id)
    {
        GameObject go = new GameObject("Gate");
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>();
        Gate g = go.AddComponent<Gate>();
        g.id = id;
        return g;
    }

    // Gate 0 and a puzzle of five lights with goal 2, run for its first second.
    void Build(Slider slider)
    {
        // EventManager.instance must already exist, and the log is registered before the
        // controller exists, so the first lit light is recorded.
        gate = MakeGate(0);
        log = new GameObject("Lights").AddComponent<LightLog>();
        EventManager.instance.Register(log);
        LightPuzzleController p = new GameObject("LightPuzzle").AddComponent<LightPuzzleController>();
        p.AmountOfLights = 5;
        p.Goal = 2;
        p.TimeToReachLight = 3;
        p.slider = slider;
        Engine.Run(1);
    }

    static void Trigger(int id)
    {
        EventManager.instance.BroadcastEvent(new LightTriggerEvent(id));
    }

    [Fact]
    public void LitLightsFillTheSliderAndTheGoalOpensGateZeroAndShowsTheLevelUI()
    {
        // The W1 UI writes into this display, and the completion text is later read back from the
        // canvas.
        Image display = HintPanelTests.UIScene(out Canvas canvas);
        Slider slider = new GameObject("Slider").AddComponent<Slider>();
        // The skill node starts hidden, and W4's UI must show it when the puzzle is completed.
        GameObject node = new GameObject("SkillNode");
        node.SetActive(false);
        LevelW1UI w1 = new GameObject("W1").AddComponent<LevelW1UI>();
        w1.TextDisplay = display;
        w1.slider = slider;
        LevelW4UI w4 = new GameObject("W4").AddComponent<LevelW4UI>();
        w4.slider = slider;
        w4.SkillNode = node;
        Build(slider);
        // During the first second only light 4 has been lit.
        Assert.Equal(new[] { 4 }, log.lit);

        // Light 4 is lit, so this trigger counts once and the slider moves to 1.
        Trigger(4);
        Assert.Equal(1f, slider.value);
        // Just before TimeToReachLight (3 s) has passed since the hit there are two entries, and
        // just after there are three. The third lights a different id from the second.
        Engine.Run(2.9f);
        Assert.Equal(2, log.lit.Count);
        Engine.Run(0.12f);
        Assert.Equal(3, log.lit.Count);
        Assert.NotEqual(log.lit[1], log.lit[2]);

        // Hitting the currently lit light reaches the goal of 2.
        Trigger(log.lit[2]);
        Assert.Equal(2f, slider.value);
        // The last event carries id -1. The gate with id 0 opens, the skill node appears and the
        // completion text is shown.
        Assert.Equal(-1, log.lit.Last());
        Assert.True(gate.IsOpen);
        Assert.True(node.activeSelf);
        Assert.Contains("completed the Light Puzzle", canvas.GetComponentsInChildren<Text>()[1].text);
        // The slider stays visible for a while and is hidden about a second later.
        Assert.True(slider.gameObject.activeSelf);
        Engine.Run(1);
        Assert.False(slider.gameObject.activeSelf);
    }

    [Fact]
    public void ATriggerOnAnUnlitLightDoesNotCount()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        Slider slider = new GameObject("Slider").AddComponent<Slider>();
        Build(slider);
        // Only light 4 is lit, so triggering 3 neither counts nor changes which light is lit.
        Trigger(3);
        Assert.Equal(0f, slider.value);
        Assert.Equal(new[] { 4 }, log.lit);
    }
}

public class SwitchGateTests : GameTest
{
    GameObject player;
    ToggleSwitch[] switches = new ToggleSwitch[2];
    Gate[] gates;

    // Two switches (the player away from them) watched by a ToggleSwitchGate with two gates.
    void Build()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        // The shared player starts 50 units below the switches, so neither is pressed until
        // StepOn.
        player = LevelPuzzleTests.Player();
        for (int i = 0; i < 2; i++)
        {
            // The switches sit 10 units apart, so stepping onto one leaves the other. Their
            // renderer colour shows their state.
            GameObject s = LevelPuzzleTests.Box(new Vector3(10 * i, 0, 0));
            s.AddComponent<MeshRenderer>();
            switches[i] = s.AddComponent<ToggleSwitch>();
        }
        gates = new[] { LightPuzzleTests.MakeGate(1), LightPuzzleTests.MakeGate(2) };
        ToggleSwitchGate g = new GameObject("SwitchGate").AddComponent<ToggleSwitchGate>();
        g.switches = switches;
        g.gates = gates;
        Engine.Frame();
    }

    /// <summary>
    /// Teleports the player onto switch i and runs one frame for the trigger to register.
    /// </summary>
    void StepOn(int i)
    {
        LevelPuzzleTests.Step(player, switches[i].gameObject);
    }

    [Fact]
    public void GatesOpenWithinTwoSecondsOnceEverySwitchIsOn()
    {
        Build();
        StepOn(0);
        // One switch on for two seconds must not open anything.
        Engine.Run(2);
        Assert.False(gates[0].IsOpen);
        StepOn(1);
        // Both switches show green as soon as the second is stepped on, and the gates open within
        // the next two seconds.
        Assert.All(switches, s => Assert.Equal(Color.green, s.renderer.material.color));
        Engine.Run(2);
        Assert.All(gates, g => Assert.True(g.IsOpen));
    }

    [Fact]
    public void SteppingOnASwitchAgainTurnsItOffAndClosesTheGates()
    {
        Build();
        StepOn(0);
        StepOn(1);
        Engine.Run(2);
        Assert.True(gates[0].IsOpen);
        // Returning to switch 0 toggles it off (red), and the gates close within two seconds.
        StepOn(0);
        Assert.Equal(Color.red, switches[0].renderer.material.color);
        Engine.Run(2);
        Assert.All(gates, g => Assert.False(g.IsOpen));
    }
}

public class LevelPuzzleTests : GameTest
{
    GameObject player;
    LandPuzzle land;
    GameObject[] plats;

    /// <summary>
    /// xUnit builds a fresh instance for every test, so each test gets its own player.
    /// </summary>
    public LevelPuzzleTests()
    {
        player = Player();
    }

    internal static GameObject Player()
    {
        // Starts 50 units below the row of boxes, away from every trigger.
        GameObject p = new GameObject("Player") { tag = "Player" };
        p.transform.position = new Vector3(0, -50, 0);
        p.AddComponent<SphereCollider>();
        return p;
    }

    internal static GameObject Box(Vector3 at)
    {
        GameObject go = new GameObject("Box");
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Moves the player onto the object and runs one frame, so the trigger contact is handled
    /// before the caller checks anything.
    /// </summary>
    internal static void Step(GameObject player, GameObject on)
    {
        player.transform.position = on.transform.position;
        Engine.Frame();
    }

    // The land puzzle's 28 platforms in a row, the first `shown` of them shown.
    void BuildLand(int shown)
    {
        land = new GameObject("LandPuzzle").AddComponent<LandPuzzle>();
        // PuzzPlats is filled in place, so it must already be an array of 28.
        plats = land.PuzzPlats;
        for (int i = 0; i < 28; i++)
        {
            plats[i] = Box(new Vector3(10 * i, 0, 0));
            plats[i].SetActive(i < shown);
        }
    }

    /// <summary>
    /// Attaches a LandPuzzPlat with its index, the other indices it names, and a link back to the
    /// puzzle.
    /// </summary>
    GameObject Plat(GameObject go, int index, params int[] others)
    {
        LandPuzzPlat p = go.AddComponent<LandPuzzPlat>();
        p.index = index;
        p.others = others;
        p.landPuzzle = land;
        return go;
    }

    int[] Shown()
    {
        return Enumerable.Range(0, 28).Where(i => plats[i].activeSelf).ToArray();
    }

    [Fact]
    public void SpawnerLandGuessAndCubePuzzlesBuildAndChangeTheLevel()
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        GameObject sw = new GameObject("Spawner");
        sw.transform.position = new Vector3(5, 0, 0);
        sw.AddComponent<Rigidbody>();
        CollectibleSpawnerSwitch spawner = sw.AddComponent<CollectibleSpawnerSwitch>();
        spawner.collectiblePrefab = Engine.Prefab("Gem");
        spawner.positions = new[] { Vector3.right, new Vector3(0, 0, 2) };
        Engine.Frame();
        // Lowering the switch by 0.45 sets off the spawner, which then destroys itself.
        sw.transform.position = new Vector3(5, -0.45f, 0);
        Engine.Frame();
        Assert.False(spawner);
        // Gems are placed at the switch's position plus each offset: (5, -0.45, 0) + (1, 0, 0)
        // gives (6, -0.45, 0), and + (0, 0, 2) gives (5, -0.45, 2).
        Assert.Equal(new[] { new Vector3(6, -0.45f, 0), new Vector3(5, -0.45f, 2) },
            Object.FindObjectsOfType<Transform>().Where(t => t.name == "Gem(Clone)").Select(t => t.position));

        BuildLand(4);
        // Platforms 0 to 3 start shown. After stepping on 0 (naming 4 and 5) and then 4 (naming
        // 8), the shown set must be 1, 2, 3, 4, 8.
        Step(player, Plat(plats[0], 0, 4, 5));
        Step(player, Plat(plats[4], 4, 8));
        Assert.Equal(new[] { 1, 2, 3, 4, 8 }, Shown());

        GuessPuzzle guess = new GameObject("Guess").AddComponent<GuessPuzzle>();
        guess.transform.position = new Vector3(0, 0, 100);
        guess.fallingPlatform = Engine.Prefab("Fall");
        guess.killingPlatform = Engine.Prefab("Kill");
        guess.spacing = 2;
        guess.rows = 2;
        guess.columns = 2;
        // Only three cells are given for the 2 by 2 grid. A false cell yields a killing platform
        // and a true cell a falling one, laid out along z first and then x at spacing 2.
        guess.puzzle = new[] { false, true, false };
        Engine.Frame();
        // Skip(1) drops the guess object's own transform, which GetComponentsInChildren also
        // returns.
        Assert.Equal(new[] { "Kill(Clone) (0.0, 0.0, 100.0)", "Fall(Clone) (0.0, 0.0, 102.0)", "Kill(Clone) (2.0, 0.0, 100.0)" },
            guess.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name + " " + t.position));

        GameObject exit = new GameObject("LevelExit");
        exit.SetActive(false);
        RotatingCubePlanet cube = new GameObject("Cube").AddComponent<RotatingCubePlanet>();
        cube.transform.position = new Vector3(0, 50, 0);
        cube.endingPosition = new Vector3(0, 50, 2);
        cube.speed = 4;
        cube.levelExit = exit;
        // The cube must not move before the startMoving trigger.
        Engine.Run(0.1f);
        EventManager.instance.BroadcastEvent(new TriggeredEvent("startMoving"));
        Engine.Run(0.4f);
        // After 0.4 s at speed 4 the cube has travelled 1.6 of its 2 units, and the exit is still
        // hidden.
        Assert.Equal(new Vector3(0, 50, 1.6f), cube.transform.position);
        Assert.False(exit.activeSelf);
        Engine.Run(0.12f);
        // A further 0.12 s would carry it past 2, so it ends exactly on endingPosition, and the
        // exit is then shown.
        Assert.Equal(cube.endingPosition, cube.transform.position);
        Assert.True(exit.activeSelf);
    }

    [Fact]
    public void LandPuzzleStartShowsTheFirstFourAnd28ShowsAllAndEndsIt()
    {
        BuildLand(0);
        // A platform with index -1 shows the first four. One with index 28, followed by a normal
        // step, shows all 28.
        Step(player, Plat(Box(new Vector3(0, 20, 0)), -1));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown());
        Step(player, Plat(Box(new Vector3(0, 40, 0)), 28));
        Step(player, Plat(plats[0], 0, 9));
        Assert.Equal(28, Shown().Length);
    }
}
