using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        Restart();
    }

    /// <summary>A new process: the engine and the game's static state start afresh on the same persistentDataPath.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        scriptPlayer.skip = scriptPlayer.skipSwitch = scriptPlayer.doJump = scriptPlayer.pause = false;
        inputEvent.stopUpdate = inputEvent.cannotSkipMovie = false;
        userDataUtil.selectedMenuItem = -1;
        typeof(TitleController).GetField("isTitleAnimPlayed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        userDataUtil.optionSaveData = new userDataUtil.OptionData();
        userDataUtil.SystemDataTable.Clear();
        ((System.Collections.IDictionary)typeof(userDataUtil).GetField("KeywordTable", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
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

    /// <summary>Presses each key for a frame and runs a second of frames after it, as the start does.</summary>
    protected static void Keys(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Input.Press(key);
            Engine.Run(61);
        }
    }

    /// <summary>Moves the pointer over the object, clicks it and runs a second of frames after it.</summary>
    protected static void Click(GameObject target)
    {
        Input.mousePosition = target.transform.position;
        Input.Press(KeyCode.Mouse0);
        Engine.Run(61);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>The text of the message dialog while it is open, else "".</summary>
    protected static string DialogText
    {
        get { return MessageDialog.Instance.isOpened() ? MessageDialog.Instance.TextObject.GetComponent<Text>().text : ""; }
    }

    /// <summary>Starts the game from its boot scene, with every scene registered, and skips the title animation.</summary>
    protected static void BootToTitle()
    {
        Scenes.Register();
        Scenes.Boot();
        Assert.True(Engine.RunUntil(() => Scene == "Title", 1000));
        Keys(KeyCode.Return);
        WaitForTitleMenu();
    }

    /// <summary>Runs frames until the title's main menu is shown and takes keys.</summary>
    protected static void WaitForTitleMenu()
    {
        TitleController title = UnityEngine.Object.FindObjectOfType<TitleController>();
        Assert.True(Engine.RunUntil(() => title.mainMenu.activeSelf && title.buttonObjList[0].transform.localScale.x == 1f, 600));
        Engine.Step();
    }
}
