/*
 * Drives the game's menus through simulated keys, axes and clicks, then checks what they show and
 * which scenes they load. The menus are the title screen with saved progress, the level select
 * with locked levels and a skill tree marker, the pause menu in Level1 and a test-level UI built
 * by hand. The Ui helper reads every Text caption and the caption under the object selected in the
 * scene's EventSystem. Several tests load the splash scene for a frame before the scene under
 * test, and time scale and PlayerPrefs are checked after menu actions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The texts on screen and the caption of the selected element.
static class Ui
{
    public static string[] Texts()
    {
        // Captions come back in the order FindObjectsOfType yields them, and the array assertions
        // below depend on that order.
        return Object.FindObjectsOfType<Text>().Select(t => t.text).ToArray();
    }

    public static string Selected()
    {
        // Throws NullReferenceException when no enabled, active EventSystem exists or nothing is
        // selected, since currentSystem then gives null; the caption is the first Text on the
        // selected object or its children.
        return EventSystemManager.currentSystem.currentSelectedGameObject.GetComponentInChildren<Text>().text;
    }
}

public class TitleMenuTests : GameTest
{
    [Fact]
    public void KeysAndAxisMoveTheSelectionContinueKeepsProgressAndNewGameResetsIt()
    {
        // Progress is saved beforehand so the two ways in can be told apart: Continue keeps level
        // 1, while New Game writes 0 for level, stardust and gems.
        PlayerPrefs.SetInt("FurthestLevel", 1);
        PlayerController.stardust = 5;
        PlayerController.gem = 2;
        Engine.Load("splash");
        Engine.Frame();
        Engine.Load("titleScreen");
        // The first assertion expects New Game to be selected after 0.04 s with no input.
        Engine.Run(0.04f);
        Assert.Equal("New Game", Ui.Selected());
        Tap("d");
        Assert.Equal("Continue", Ui.Selected());
        Tap("a");
        Assert.Equal("New Game", Ui.Selected());
        // A stick counts from halfway, in either direction.
        Engine.SetAxis(Controls.Horizontal, 0.3f);
        // Worked values: 0.3 is below halfway and leaves the selection, 1 moves it right, and -0.6
        // moves it back left.
        Engine.Run(0.2f);
        Assert.Equal("New Game", Ui.Selected());
        Engine.SetAxis(Controls.Horizontal, 1);
        Engine.Run(0.2f);
        Assert.Equal("Continue", Ui.Selected());
        Engine.SetAxis(Controls.Horizontal, -0.6f);
        Engine.Run(0.2f);
        // The axis is zeroed before the keys are tapped so the stick cannot go on moving the
        // selection.
        Engine.SetAxis(Controls.Horizontal, 0);
        Assert.Equal("New Game", Ui.Selected());
        // From New Game, d selects Continue again, so Jump takes the path that keeps furthest
        // level 1.
        Tap("d");
        Tap(Controls.Jump);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Equal(1, GameManager.instance.GetFurthestLevel());

        Engine.Load("titleScreen");
        Engine.Run(0.04f);
        // After the reload New Game is selected, so return starts a new game; the GetInt defaults
        // of -1 show that all three keys were written as 0, not merely left unset.
        Tap("return");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Equal(0, GameManager.instance.GetFurthestLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("FurthestLevel", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("Stardust", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("Gems", -1));
    }
}

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Stores the furthest level reached, then loads the splash scene and the level select for one
    /// frame each, so the markers and path exist before the test reads them.
    /// </summary>
    static void OpenLevelSelect(int furthest)
    {
        PlayerPrefs.SetInt("FurthestLevel", furthest);
        Engine.Load("splash");
        Engine.Frame();
        Engine.Load("LevelSelect");
        Engine.Frame();
    }

    /// <summary>
    /// Tests treat the marker whose particle system emits as the selected one.
    /// </summary>
    static bool Lit(string marker)
    {
        return Program.Named(marker).GetComponent<ParticleSystem>().enableEmission;
    }

    [Fact]
    public void UnreachedLevelIsBlackAndLockedAndReturnLoadsTheSelectedLevel()
    {
        OpenLevelSelect(0);
        GameObject second = Program.Named("Marker2");
        // With furthest level 0 the second marker is black and the path holds one point, Marker1's
        // position.
        Assert.Equal(Color.black, second.renderer.material.color);
        Assert.Equal(new[] { Program.Named("Marker1").transform.position }, Program.Named("Path").GetComponent<LineRenderer>().positions);
        // Neither the click nor pushing right moves past the locked marker, so Marker1 stays lit
        // and the scene stays put until return loads the first level.
        Engine.Click(second);
        Engine.SetAxis(Controls.Horizontal, 1);
        Engine.Run(0.3f);
        Engine.SetAxis(Controls.Horizontal, 0);
        Assert.True(Lit("Marker1"));
        Assert.False(Lit("Marker2"));
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Tap("return");
        Assert.Equal(Scenes.LevelNames[0], Application.loadedLevelName);
    }

    [Fact]
    public void SelectionMovesToAReachedLevelAndJumpLoadsIt()
    {
        OpenLevelSelect(1);
        // Furthest level 1 gives a path of two points, so pushing right reaches Marker2 and Jump
        // loads the second level name.
        Assert.Equal(2, Program.Named("Path").GetComponent<LineRenderer>().positions.Length);
        Engine.SetAxis(Controls.Horizontal, 1);
        Engine.Run(0.3f);
        Engine.SetAxis(Controls.Horizontal, 0);
        Assert.False(Lit("Marker1"));
        Assert.True(Lit("Marker2"));
        Tap(Controls.Jump);
        Assert.Equal(Scenes.LevelNames[1], Application.loadedLevelName);
    }

    [Fact]
    public void IndexPastTheLevelsLogsAnErrorAndTheSkillTreeMarkerLoadsTheSkillTree()
    {
        OpenLevelSelect(1);
        // Index 2 is rejected: the scene stays the level select and the error goes to the console,
        // which GameTest captures in printed.
        LevelSelect.instance.LoadLevel(2);
        Engine.Frame();
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Contains("Error: Invalid level index: 2", printed.ToString());
        // A click on the skill tree marker plus one frame loads the skill tree scene.
        Engine.Click(Program.Named("SkillTreeMarker"));
        Engine.Frame();
        Assert.Equal(Scenes.SkillTreeLevelName, Application.loadedLevelName);
    }
}

public class PauseMenuTests : GameTest
{
    [Fact]
    public void EscapePausesAndResumesAndExitOpensLevelSelectFromTheStart()
    {
        // Level1 is loaded without the splash scene, and time scale 0.5 is set before the first
        // frame so the pause menu must restore that value rather than 1.
        Engine.Load("Level1");
        Time.timeScale = 0.5f;
        Engine.Frame();
        // Putting the player on the first checkpoint gives the level a checkpoint for the final
        // assertion to see cleared.
        Program.Named("Player").transform.position = Program.Named("Checkpoint1").transform.position;
        Tap("escape");
        Assert.Equal(0, Time.timeScale);
        // Paused, only the Pause and Exit captions show; Start then resumes at 0.5 and removes
        // them.
        Assert.Equal(new[] { "Pause", "Exit" }, Ui.Texts());
        Tap(Controls.Start);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Empty(Ui.Texts());
        Tap("escape");
        // The selection is read one frame after the second pause, and return then leaves for the
        // level select with time scale back at 0.5.
        Engine.Frame();
        Assert.Equal("Exit", Ui.Selected());
        Tap("return");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Equal(0.5f, Time.timeScale);
        // Leaving the level must forget its checkpoint, as GameManager.GoToLevelSelect does.
        Assert.Equal(-1, LevelManager.CurrentCheckpointIndex);
    }
}

public class TestLevelUITests : GameTest
{
    /// <summary>
    /// Builds a prefab object from Engine.Prefab with one Text child per caption, attached with
    /// worldPositionStays false so each child keeps its local placement, and adds the component T
    /// that TestLevelUI is given.
    /// </summary>
    static T Prefab<T>(string name, params string[] captions) where T : Component
    {
        GameObject go = Engine.Prefab(name);
        foreach (string caption in captions)
        {
            GameObject child = new GameObject(caption);
            child.transform.SetParent(go.transform, false);
            child.AddComponent<Text>();
        }
        return go.AddComponent<T>();
    }

    [Fact]
    public void ShowBringsUpTheHintAndPTogglesATwoColumnMenuWhoseExitOpensLevelSelect()
    {
        // The scene is assembled by hand: an EventManager for the broadcast, a Canvas held by
        // UIManager, an EventSystem for selection and TestLevelUI wired to the three prefabs.
        new GameObject("EventManager").AddComponent<EventManager>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<UIManager>().canvas = canvas.AddComponent<Canvas>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        TestLevelUI ui = new GameObject("TestLevelUI").AddComponent<TestLevelUI>();
        ui.DisplayText = Prefab<Image>("Hint", "Title", "Body");
        ui.DisplayMenu = Prefab<Image>("Menu", "Title");
        ui.DisplayButton = Prefab<Button>("Button", "Caption");
        // One frame passes before the show event, which brings up the hint with its two captions.
        Engine.Frame();
        EventManager.instance.BroadcastEvent(new UIEvent("show"));
        Assert.Equal(new[] { "Level 00", "Editable Text" }, Ui.Texts());

        // p pauses with time scale 0; the four taps walk down, right, up and left around the
        // two-column menu, each checked against the selected caption.
        Tap("p");
        Assert.Equal(0, Time.timeScale);
        foreach (var (key, caption) in new[] { ("s", "Options"), ("d", "Dr. Morgan"), ("w", "Sam"), ("a", "Skill Tree") })
        {
            Tap(key);
            Assert.Equal(caption, Ui.Selected());
        }
        // A second p resumes at time scale 1 and leaves only the hint's captions.
        Tap("p");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "Level 00", "Editable Text" }, Ui.Texts());

        // Reopened, the menu lands on Exit after one press of w, and return leaves for the level
        // select with time scale back at 1.
        Tap("p");
        Tap("w");
        Assert.Equal("Exit", Ui.Selected());
        Tap("return");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }
}
