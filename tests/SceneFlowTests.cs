using UnityEngine;
using Xunit;

public class SceneFlowTests : GameTest
{
    [Fact]
    public void SplashLoadsTitleScreenAfterEightSeconds()
    {
        Engine.Load("splash");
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
        LevelManager.CurrentCheckpointIndex = 1;
        Engine.Frame();
        Tap("p");
        Engine.Frame();
        Assert.Equal("titleScreen", Application.loadedLevelName);
        Assert.Equal(-1, LevelManager.CurrentCheckpointIndex);
    }
}
