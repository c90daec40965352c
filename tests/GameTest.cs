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
        userDataUtil.loadSystemData();
        userDataUtil.loadOption();
        userDataUtil.clearSingleData();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>A GameObject holding T, built inactive so its fields are set before Awake, as a scene does.</summary>
    protected static T Make<T>(string name, Transform parent = null, params (string, object)[] fields) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        foreach (var (field, value) in fields) Engine.Serialize(c, field, value);
        go.SetActive(true);
        return c;
    }

    /// <summary>The managers the boot scene keeps for the whole run.</summary>
    protected static GameObject MakeManagers()
    {
        var root = new GameObject("DontDestroyOnLoad");
        root.AddComponent<DontDestroyOnLoadBase>();
        foreach (Type t in new[] { typeof(LocalizedAssetMgr), typeof(SoundManager), typeof(inputEvent), typeof(PCGamepadInput), typeof(NS_CpuBoost) })
            new GameObject(t.Name).AddComponent(t).transform.SetParent(root.transform);
        var overlay = new GameObject("loading");
        overlay.SetActive(false);
        Make<OnLoadingUI>("OnLoadingUI", root.transform, ("loadingObj", overlay));
        overlay.transform.SetParent(OnLoadingUI.Instance.transform);
        return root;
    }
}
