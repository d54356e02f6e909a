/*
 * Checks scene flow through whole scenes. It covers the following: the splash timer, finishing a
 * level, entering a level exit, GameManager refusing bad level indices, and checkpoints with pit
 * restarts. EventLog registers itself with the current EventManager and keeps every broadcast
 * event, so the tests can count event types. Most tests load splash first and run a frame before
 * opening the scene under test. Scene changes are read from Application.loadedLevelName.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Records what is broadcast through EventManager.
public class EventLog : MonoBehaviour, IEventReceiver
{
    public List<AbstractEvent> heard = new List<AbstractEvent>();

    public void HandleEvent(AbstractEvent e)
    {
        heard.Add(e);
    }

    /// <summary>
    /// Needs EventManager.instance to exist, so it is called after a scene has loaded.
    /// </summary>
    public static EventLog Listen()
    {
        EventLog log = new GameObject("EventLog").AddComponent<EventLog>();
        EventManager.instance.Register(log);
        return log;
    }
}

public class SceneFlowTests : GameTest
{
    [Fact]
    public void SplashLoadsTitleScreenAfterEightSeconds()
    {
        Engine.Load("splash");
        // The splash is still showing at 7.9 s and the title screen is open by 8.1 s.
        Engine.Run(7.9f);
        Assert.Equal("splash", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("titleScreen", Application.loadedLevelName);
    }
}

public class LevelEndTests : GameTest
{
    [Fact]
    public void FinishingTheLastLevelOpensTheTitleScreen()
    {
        Engine.Load("splash");
        Engine.Frame();
        Engine.Load(Scenes.LevelNames[1]);
        // The checkpoint index is set before the frame, so the level-finishing path is the one
        // that resets it to -1.
        LevelManager.CurrentCheckpointIndex = 1;
        Engine.Frame();
        // Tapping the p key finishes LevelNames[1], treated here as the last level, so the title
        // screen opens instead of level select.
        Tap("p");
        Engine.Frame();
        Assert.Equal("titleScreen", Application.loadedLevelName);
        Assert.Equal(-1, LevelManager.CurrentCheckpointIndex);
    }

    [Fact]
    public void EnteringTheExitUnlocksTheNextLevelAndOpensLevelSelectTwoSecondsLater()
    {
        Engine.Load("splash");
        Engine.Frame();
        Engine.Load(Scenes.LevelNames[0]);
        Engine.Frame();
        EventLog log = EventLog.Listen();
        Program.Named("Player").transform.position = Program.Named("Exit").transform.position;
        // Nothing is broadcast during the first 1.9 s at the exit. By 2.1 s exactly one
        // LevelEndReachedEvent has been sent and LevelSelect is open.
        Engine.Run(1.9f);
        Assert.Empty(log.heard);
        Engine.Run(0.2f);
        Assert.IsType<LevelEndReachedEvent>(Assert.Single(log.heard));
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        // Reaching the exit of level 0 records level 1 as the furthest level, both in PlayerPrefs
        // and in GameManager.
        Assert.Equal(1, PlayerPrefs.GetInt("FurthestLevel"));
        Assert.Equal(1, GameManager.instance.GetFurthestLevel());
    }
}

public class GameManagerTests : GameTest
{
    [Fact]
    public void LoadLevelRefusesNegativeIndicesAndLevelsPastTheFurthest()
    {
        Engine.Load("splash");
        Engine.Frame();
        // Both refused calls print an error and leave splash loaded, while index 0 is accepted.
        GameManager.instance.LoadLevel(-1);
        GameManager.instance.LoadLevel(1);
        Engine.Frame();
        Assert.Equal("splash", Application.loadedLevelName);
        Assert.Contains("Error: Invalid level index to load: -1", printed.ToString());
        Assert.Contains("Error: Invalid level index to load: 1", printed.ToString());
        GameManager.instance.LoadLevel(0);
        Engine.Frame();
        Assert.Equal(Scenes.LevelNames[0], Application.loadedLevelName);
    }
}

public class CheckpointTests : GameTest
{
    [Fact]
    public void CheckpointsTurnGreenInTurnAndAPitFallRestartsAtTheCurrentOne()
    {
        Engine.Load("Level1");
        Engine.Frame();
        EventLog log = EventLog.Listen();
        Transform player = Program.Named("Player").transform;
        GameObject first = Program.Named("Checkpoint1"), second = Program.Named("Checkpoint2");
        // Reaching the first checkpoint turns it green. Reaching the second turns the first red
        // again, sets the index to 1, and broadcasts twice in total.
        player.position = first.transform.position;
        Engine.Frame();
        Assert.Equal(Color.green, first.renderer.material.color);
        player.position = second.transform.position;
        Engine.Frame();
        Assert.Equal(Color.red, first.renderer.material.color);
        Assert.Equal(Color.green, second.renderer.material.color);
        Assert.Equal(1, LevelManager.CurrentCheckpointIndex);
        Assert.Equal(2, log.heard.OfType<CheckPointReachedEvent>().Count());

        Vector3 camera = Program.Named("Camera").transform.position;
        GameObject enemy = new GameObject("Enemy");
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<EnemyBase>();
        // The enemy and the player are put in the pit together. The enemy is destroyed in that
        // frame, and exactly one ActorDeathEvent is heard.
        enemy.transform.position = player.position = Program.Named("Pit").transform.position;
        Engine.Frame();
        Assert.True(enemy == null);
        Assert.Single(log.heard.OfType<ActorDeathEvent>());
        // The camera does not move in the frame of the fall.
        Assert.Equal(camera, Program.Named("Camera").transform.position);
        Engine.Run(2.1f);
        // About two seconds later the player, looked up again by name, is at the second
        // checkpoint.
        Assert.Equal(Program.Named("Checkpoint2").transform.position, Program.Named("Player").transform.position);
    }

    [Fact]
    public void ReachingTheCurrentCheckpointAgainOnlyBroadcasts()
    {
        Engine.Load("Level1");
        Engine.Frame();
        EventLog log = EventLog.Listen();
        Checkpoint first = Program.Named("Checkpoint1").GetComponent<Checkpoint>();
        // Activating and then reporting the same checkpoint produces two broadcasts but leaves the
        // index at 0. The checkpoint stays green with its collider disabled.
        first.ActivateCheckpoint();
        LevelManager.instance.ReachedCheckpoint(first);
        Assert.Equal(2, log.heard.Count);
        Assert.Equal(0, LevelManager.CurrentCheckpointIndex);
        Assert.Equal(Color.green, first.renderer.material.color);
        Assert.False(first.collider.enabled);
    }
}
