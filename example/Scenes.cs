/*
 * Register hands Engine each scene's name with a builder, in the order that fixes the scene
 * indexes: splash 0, titleScreen 1, LevelSelect 2, Level1 3, Level2 4, SkillTree 5. A builder
 * makes root objects through Make, which leaves them inactive and records them in the shared roots
 * list. It then wires their components' fields and finishes with ActivateAll, which switches every
 * recorded root on and empties the list for the next builder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine would load them from the build: each object is
/// made inactive, its fields are set, and it is activated at the end, as a scene load does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level1 and Level2 share the Level builder; their order here also orders the level-select
    /// markers and GameManager's levelNames.
    /// </summary>
    public static readonly string[] LevelNames = { "Level1", "Level2" };
    public const string SkillTreeLevelName = "SkillTree";

    static List<GameObject> roots = new List<GameObject>();

    // Registers the scenes in build order.
    public static void Register()
    {
        Engine.AddScene("splash", Splash);
        Engine.AddScene("titleScreen", TitleScreenScene);
        Engine.AddScene("LevelSelect", LevelSelectScene);
        foreach (string level in LevelNames)
        {
            Engine.AddScene(level, Level);
        }
        // SkillTree builds nothing, so loading it leaves only the roots that Load does not
        // destroy.
        Engine.AddScene(SkillTreeLevelName, () => { });
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        // Only roots are switched off; children follow their root through activeInHierarchy and
        // are never listed.
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            // With worldPositionStays false, the position set above becomes the local position, so
            // NewGame's (800, 300, 0) is relative to the Canvas.
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    static void ActivateAll()
    {
        foreach (GameObject go in roots)
        {
            go.SetActive(true);
        }
        roots.Clear();
    }

    static void Splash()
    {
        GameManager gm = Make("GameManager", Vector3.zero).AddComponent<GameManager>();
        gm.levelNames = LevelNames;
        gm.skillTreeLevelName = SkillTreeLevelName;
        Make("SkillTree", Vector3.zero).AddComponent<SkillTree>();
        Make("SplashScreen", Vector3.zero).AddComponent<SplashScreen>();
        ActivateAll();
    }

    static Canvas MakeCanvas()
    {
        GameObject canvasObject = Make("Canvas", Vector3.zero);
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        // Canvas and EventSystem are separate roots; UIManager is handed the Canvas on its own
        // object.
        canvasObject.AddComponent<UIManager>().canvas = canvas;
        Make("EventSystem", Vector3.zero).AddComponent<EventSystem>();
        return canvas;
    }

    // A UI element with a Text child for each caption.
    static T MakeUI<T>(GameObject go, params string[] captions) where T : Component
    {
        T element = go.AddComponent<T>();
        foreach (string caption in captions)
        {
            // Caption children are made directly, not through Make, so they simply follow their
            // parent; each is named after its caption, which lets Program.Named find "New Game".
            GameObject child = new GameObject(caption);
            child.transform.SetParent(go.transform, false);
            child.AddComponent<Text>().text = caption;
        }
        return element;
    }

    static void TitleScreenScene()
    {
        Canvas canvas = MakeCanvas();
        // The title gets an Image with no captions, and TitleScreen on the same object is pointed
        // at that Image.
        TitleScreen title = MakeUI<Image>(Make("Title", Vector3.zero, canvas.transform)).gameObject.AddComponent<TitleScreen>();
        title.Image = title.GetComponent<Image>();
        title.NewGameButton = MakeUI<Button>(Make("NewGame", new Vector3(800, 300, 0), canvas.transform), "New Game");
        title.ContinueGameButton = MakeUI<Button>(Make("Continue", new Vector3(1120, 300, 0), canvas.transform), "Continue");
        // As the buttons' events in the scene would.
        title.NewGameButton.onClick.AddListener(title.NewGame);
        title.ContinueGameButton.onClick.AddListener(title.Continue);
        ActivateAll();
    }

    static TriggerLevel MakeMarker(string name, Vector3 position)
    {
        GameObject go = Make(name, position);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<SphereCollider>();
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<TriggerLevel>();
    }

    static void LevelSelectScene()
    {
        LevelSelect select = Make("LevelSelect", Vector3.zero).AddComponent<LevelSelect>();
        // Both arrays follow LevelNames: levelArray[i] and levels[i] are the same marker, placed
        // at x = 10·i, so Marker1 is at 0 and Marker2 at 10.
        select.levelArray = new TriggerLevel[LevelNames.Length];
        select.levels = new GameObject[LevelNames.Length];
        for (int i = 0; i < LevelNames.Length; i++)
        {
            select.levelArray[i] = MakeMarker("Marker" + (i + 1), new Vector3(i * 10, 0, 0));
            select.levels[i] = select.levelArray[i].gameObject;
        }
        // The skill-tree marker is kept out of both arrays and sits above them at y = 10.
        select.skillTreeLevel = MakeMarker("SkillTreeMarker", new Vector3(0, 10, 0));
        Make("Path", Vector3.zero, select.transform).AddComponent<LineRenderer>();
        GameObject music = Make("Music", Vector3.zero);
        music.AddComponent<AudioSource>();
        MusicPlayerScript player = music.AddComponent<MusicPlayerScript>();
        player.LevelMusic = new AudioClip[0];
        player.LevelSelect = new AudioClip { name = "LevelSelectMusic" };
        ActivateAll();
    }

    static Checkpoint MakeCheckpoint(string name, Vector3 position)
    {
        GameObject go = Make(name, position);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<Checkpoint>();
    }

    static void Level()
    {
        // EnemyBase and Gate register through EventManager.instance in Start, which needs this
        // object's Awake to have set it.
        Make("EventManager", Vector3.zero).AddComponent<EventManager>();
        Canvas canvas = MakeCanvas();
        UIMenuController menu = canvas.gameObject.AddComponent<UIMenuController>();
        // Menu and Button are prefabs that stay outside the scene, so only copies made from them
        // get messages or show up in Find.
        GameObject menuPrefab = Engine.Prefab("Menu");
        menu.DisplayMenu = MakeUI<Image>(menuPrefab, "Title");
        GameObject buttonPrefab = Engine.Prefab("Button");
        menu.DisplayButton = MakeUI<Button>(buttonPrefab, "Caption");

        // The checkpoints come first, so that LevelManager's Start, which marks the current one
        // after a restart, runs after theirs.
        Checkpoint[] checkpoints = { MakeCheckpoint("Checkpoint1", new Vector3(10, 1, 0)), MakeCheckpoint("Checkpoint2", new Vector3(20, 1, 0)) };
        Make("LevelManager", Vector3.zero).AddComponent<LevelManager>().Checkpoints = checkpoints;

        GameObject player = Make("Player", new Vector3(0, 1, 0));
        // The tag is what Program and OneWayPlatform look for.
        player.tag = "Player";
        player.layer = Layers.Player;
        player.AddComponent<PlayerController>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<Rigidbody>();

        // With the player at (0, 1, 0), CameraController's Start keeps an offset of (0, 4, -10).
        Make("Camera", new Vector3(0, 5, -10)).AddComponent<CameraController>().followObject = player.transform;

        GameObject pit = Make("Pit", new Vector3(0, -30, 0));
        pit.transform.localScale = new Vector3(200, 10, 200);
        // Scaled 200 × 10 × 200 around y = -30, the trigger spans y from -35 to -25 for a unit
        // box, well below the course at y = 1.
        pit.AddComponent<BoxCollider>().isTrigger = true;
        pit.AddComponent<PitDeathTrigger>();

        GameObject exit = Make("Exit", new Vector3(30, 1, 0));
        exit.AddComponent<BoxCollider>().isTrigger = true;
        exit.AddComponent<LevelExit>();
        ActivateAll();
    }
}
