// Plays the engine's part: creates the objects of the scene the game starts in, loads each scene the
// game asks for, runs frames and prints what the game did. Once Title is up, each KeyCode name read
// from standard input (one a line) is pressed for a frame and followed by a second of frames; each
// scene change, message and dialog text shown is printed. With a script path (relative to
// StreamingAssets) it plays that script in the scriptPlayer scene instead.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game from the console in one of two ways, chosen by Main. Start builds the boot scene
/// and steps frames until Title is active, reporting the logo fade and the loading overlay as they
/// change. It then turns each input line into a key press followed by frames that Watch inspects.
/// PlayScript builds only the managers and the scriptPlayer scene, and runs until the game returns
/// to Title. The static fields scene, message and dialog keep what Watch last printed, so only
/// changes are printed.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        // Any first argument is taken as a script path; the rest are ignored.
        return args.Length > 0 ? PlayScript(args[0]) : Start();
    }

    static int Start()
    {
        Scenes.Register();
        Image logo = Scenes.Boot();
        // The loading overlay is found as the first child of the OnLoadingUI object, which
        // Scenes.Managers creates as its only child.
        GameObject overlay = OnLoadingUI.Instance.transform.GetChild(0).gameObject;

        Engine.Step();
        Console.WriteLine("frame " + Time.frameCount + ": SYS headers parsed: FADE_TIME = " + constValue.GetIntValue("FADE_TIME")
            + ", BLOOD_START = FADE_TIME+20 = " + constValue.GetIntValue("BLOOD_START")
            + ", BG(bg001) -> " + string.Join(" ", marcoParser.getExtendedMarco(new commandSet("BG", "", "", "bg001"))));
        Console.WriteLine("frame " + Time.frameCount + ": system and option data loaded from " + Application.persistentDataPath
            + ", language " + (LocalizedAssetMgr.eLanguage)userDataUtil.optionSaveData.languageIdx);

        string step = "";
        // The predicate prints only when the derived state changes; done being false makes Start
        // return 1.
        bool done = Engine.RunUntil(() =>
        {
            // Once the overlay has been seen, the logo is no longer tracked and the run waits only
            // for Title to become the active scene.
            if (step == "loading") return SceneManager.GetActiveScene().name == "Title";
            // The alpha starts at 0, so step stays "" until the fade begins. Example: alpha 0.5
            // right after "logo shown" gives "logo fading out", and a later alpha of 0 gives "logo
            // hidden".
            string now = logo.color.a >= 1f ? "logo shown" : logo.color.a > 0f ? (step == "" || step == "logo fading in" ? "logo fading in" : "logo fading out") : step == "" ? "" : "logo hidden";
            if (now != step)
            {
                Console.WriteLine("frame " + Time.frameCount + ": " + now + " (alpha " + logo.color.a.ToString("0.00") + ")");
                step = now;
            }
            if (overlay.activeSelf)
            {
                Console.WriteLine("frame " + Time.frameCount + ": loading overlay shown, common localized assets loaded: " + LocalizedAssetMgr.Instance.IsCommonLoaded());
                step = "loading";
            }
            return false;
        }, 1000);
        Console.WriteLine("frame " + Time.frameCount + ": scene " + SceneManager.GetActiveScene().name + " loaded, loading overlay "
            + (overlay.activeSelf ? "shown" : "hidden"));
        if (!done) return 1;

        // Seeding scene with Title keeps the first Watch call from printing Title again.
        scene = SceneManager.GetActiveScene().name;
        string line;
        while (!Engine.quitRequested && (line = Console.In.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            if (!Enum.TryParse(line.Trim(), true, out KeyCode key))
            {
                Console.WriteLine("unknown key: " + line.Trim());
                continue;
            }
            // The frame printed is the one the first Engine.Step below will run.
            Console.WriteLine("frame " + (Time.frameCount + 1) + ": key " + key);
            Input.Press(key);
            // One frame carries the press and sixty more follow it; a quit request stops the loop
            // early.
            for (int i = 0; i < 61 && !Engine.quitRequested; i++)
            {
                Engine.Step();
                Watch();
            }
        }
        if (Engine.quitRequested) Console.WriteLine("frame " + Time.frameCount + ": quit");
        return 0;
    }

    /// <summary>
    /// These fields are compared with the current values on each Watch call.
    /// </summary>
    static string scene = "", message = "", dialog = "";

    /// <summary>Prints the scene when it changes, and each message and dialog text when it is shown.</summary>
    static void Watch()
    {
        string now = SceneManager.GetActiveScene().name;
        if (now != scene) Console.WriteLine("frame " + Time.frameCount + ": scene " + now);
        scene = now;
        string mes = userDataUtil.getNowMessageText();
        // Messages are printed only inside scriptPlayer.
        if (now == "scriptPlayer" && !string.IsNullOrEmpty(mes) && mes != message)
        {
            string name = userDataUtil.getNowMessageName();
            Console.WriteLine("frame " + Time.frameCount + ": message: " + (string.IsNullOrEmpty(name) ? "" : name + ": ") + mes);
        }
        // The message is stored in every scene, so when the text returns to null it is reset and
        // the same line can be printed again later.
        message = mes ?? "";
        // A closed dialog reads as "", which clears the stored text, so reopening the same text
        // prints it again.
        string text = MessageDialog.Instance.isOpened() ? MessageDialog.Instance.TextObject.GetComponent<Text>().text : "";
        if (text != "" && text != dialog) Console.WriteLine("frame " + Time.frameCount + ": dialog: " + text.Replace("\n", " "));
        dialog = text;
    }

    static int PlayScript(string path)
    {
        // Only the managers are built, without the boot logo, and then the boot, system data and
        // option loading run directly.
        Scenes.Managers();
        boot.BootInit();
        userDataUtil.loadSystemData();
        userDataUtil.loadOption();
        userDataUtil.start_script_name = path;
        userDataUtil.LoadSaveDataIndex = -1;
        // Only scriptPlayer is registered on this path.
        Engine.sceneContents["scriptPlayer"] = () => Scenes.ScriptPlayer();
        SceneManager.LoadScene("scriptPlayer");
        Engine.Step();
        Input.Press(KeyCode.F12);
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ": playing " + path + " in auto mode (F12)");

        string shown = "";
        bool done = Engine.RunUntil(() =>
        {
            string mes = userDataUtil.getNowMessageText();
            // A null message is skipped, and text is printed only while scriptPlayer is active.
            if (mes != null && mes != shown && SceneManager.GetActiveScene().name == "scriptPlayer")
            {
                string name = userDataUtil.getNowMessageName();
                Console.WriteLine("frame " + Time.frameCount + ": " + (string.IsNullOrEmpty(name) ? "" : name + ": ") + mes);
                shown = mes;
            }
            // The run ends as soon as Title becomes the active scene; done then decides the exit
            // code.
            return SceneManager.GetActiveScene().name == "Title";
        }, 100000);
        // isReaded is given only the file name of the path, not its folders.
        Console.WriteLine("frame " + Time.frameCount + ": script ended, scene " + SceneManager.GetActiveScene().name
            + ", flags: " + string.Join(", ", userDataUtil.SingleDataTable) + ", read: " + userDataUtil.isReaded(System.IO.Path.GetFileName(path)));
        return done ? 0 : 1;
    }
}
