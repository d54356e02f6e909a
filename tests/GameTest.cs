using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from a reset engine with the example's scenes registered.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected StringWriter printed = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        LevelManager.CurrentCheckpointIndex = -1;
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    // Presses the input for one frame.
    protected static void Tap(string name)
    {
        Engine.Press(name);
        Engine.Frame();
        Engine.Release(name);
    }

    protected static GameObject Make(string name, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }
}
