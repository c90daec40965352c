using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new process of the engine on its own temporary persistentDataPath.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath;

    protected GameTest()
    {
        dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", dataPath);
        Engine.Reset();
        scriptPlayer.skip = scriptPlayer.skipSwitch = scriptPlayer.doJump = scriptPlayer.pause = false;
        inputEvent.stopUpdate = inputEvent.cannotSkipMovie = false;
        userDataUtil.SystemDataTable.Clear();
        ((System.Collections.IDictionary)typeof(userDataUtil).GetField("KeywordTable", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)).Clear();
        userDataUtil.loadSystemData();
        userDataUtil.loadOption();
        userDataUtil.clearSingleData();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>Presses a key and runs the frame that sees it.</summary>
    protected static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Step();
    }
}
