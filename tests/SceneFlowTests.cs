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
