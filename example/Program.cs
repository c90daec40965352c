// Plays the engine's part: creates the objects of the scene the game starts in, runs frames and
// prints what the game did.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        GameObject root = new GameObject("DontDestroyOnLoad");
        root.AddComponent<DontDestroyOnLoadBase>();
        foreach (Type t in new[] { typeof(LocalizedAssetMgr), typeof(SoundManager), typeof(inputEvent), typeof(PCGamepadInput), typeof(NS_CpuBoost) })
            new GameObject(t.Name).AddComponent(t).transform.SetParent(root.transform);
        GameObject overlay = new GameObject("loading");
        overlay.SetActive(false);
        GameObject loadingUI = new GameObject("OnLoadingUI");
        overlay.transform.SetParent(loadingUI.transform);
        loadingUI.transform.SetParent(root.transform);
        Engine.Serialize(loadingUI.AddComponent<OnLoadingUI>(), "loadingObj", overlay);

        Image logo = new GameObject("logo").AddComponent<Image>();
        logo.color = new Color(1, 1, 1, 0);
        Engine.Serialize(new GameObject("boot").AddComponent<boot>(), "imgLogo", logo);

        Engine.Step();
        Console.WriteLine("frame " + Time.frameCount + ": SYS headers parsed: FADE_TIME = " + constValue.GetIntValue("FADE_TIME")
            + ", BLOOD_START = FADE_TIME+20 = " + constValue.GetIntValue("BLOOD_START")
            + ", BG(bg001) -> " + string.Join(" ", marcoParser.getExtendedMarco(new commandSet("BG", "", "", "bg001"))));
        Console.WriteLine("frame " + Time.frameCount + ": system and option data loaded from " + Application.persistentDataPath
            + ", language " + (LocalizedAssetMgr.eLanguage)userDataUtil.optionSaveData.languageIdx);

        string step = "";
        bool done = Engine.RunUntil(() =>
        {
            if (step == "loading") return SceneManager.GetActiveScene().name == "Title";
            string now = logo.color.a >= 1f ? "logo shown" : logo.color.a > 0f ? (step == "" || step == "logo fading in" ? "logo fading in" : "logo fading out") : step == "" ? "" : "logo hidden";
            if (now != step)
            {
                Console.WriteLine("frame " + Time.frameCount + ": " + now + " (alpha " + logo.color.a.ToString("0.00") + ")");
                step = now;
            }
            if (overlay.activeSelf && step != "loading")
            {
                Console.WriteLine("frame " + Time.frameCount + ": loading overlay shown, common localized assets loaded: " + LocalizedAssetMgr.Instance.IsCommonLoaded());
                step = "loading";
            }
            return SceneManager.GetActiveScene().name == "Title";
        }, 1000);
        Console.WriteLine("frame " + Time.frameCount + ": scene " + SceneManager.GetActiveScene().name + " loaded, loading overlay "
            + (overlay.activeSelf ? "shown" : "hidden"));
        return done ? 0 : 1;
    }
}
