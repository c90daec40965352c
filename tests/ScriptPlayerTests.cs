/*
 * Plays the English main_sce script through the scriptPlayer scene. StartScene sets the script and
 * load index, then hooks the scene so the new player is captured. Play advances by pressing Enter
 * whenever a message waits, and records each new message text in shown. The tests cover a full run
 * back to Title, save and resume, BGM pan and volume fades, skip, auto play, the flow map and the
 * backlog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScriptPlayerTests : GameTest
{
    const string Script = "SCRIPT/AS_en_us/AS/main_sce.AS";
    /// <summary>
    /// Message texts in the order seen, with repeats in a row dropped, so a message waiting over
    /// many frames counts once.
    /// </summary>
    readonly List<string> shown = new List<string>();
    scriptPlayer player;

    void StartScene(int loadIndex)
    {
        // Managers are built only if none exist. A test that set up its own manager first keeps
        // it.
        if (LocalizedAssetMgr.Instance == null) Scenes.Managers();
        boot.BootInit();
        userDataUtil.start_script_name = Script;
        // A load index of -1 starts the script fresh. 1 loads save slot 1, as the resume test
        // does.
        userDataUtil.LoadSaveDataIndex = loadIndex;
        Engine.sceneContents["scriptPlayer"] = () => player = Scenes.ScriptPlayer();
        SceneManager.LoadScene("scriptPlayer");
        Engine.Step();
    }

    /// <summary>Runs frames, pressing Enter whenever a message waits, until the condition holds.</summary>
    bool Play(System.Func<bool> until)
    {
        // The condition is checked before Enter is pressed, so a message that satisfies it is left
        // waiting. After 5000 frames without it, this returns false.
        return Engine.RunUntil(() =>
        {
            string mes = userDataUtil.getNowMessageText();
            if (!string.IsNullOrEmpty(mes) && (shown.Count == 0 || shown[shown.Count - 1] != mes)) shown.Add(mes);
            if (until()) return true;
            if (player != null && player.mesController.nextObject.activeSelf) Input.Press(KeyCode.Return);
            return false;
        }, 5000);
    }

    [Fact]
    public void AScriptPlaysItsMessagesCommandsAndFlagsThenReturnsToTitle()
    {
        StartScene(-1);
        int logged = 0;

        Assert.True(Play(() =>
        {
            // The count is taken on every frame while still in scriptPlayer. It therefore holds
            // the log size from the last frame before the switch to Title.
            if (SceneManager.GetActiveScene().name == "scriptPlayer") logged = messageLog.Instance.messageRoot.transform.childCount;
            return SceneManager.GetActiveScene().name == "Title";
        }));

        Assert.Equal(new[] { "Another summer has come.", "The train leaves me at the small station.", "The town is just as I remember it." }, shown);
        Assert.Equal(2, logged); // the last line is logged in the frame the script ends
        Assert.Equal("BGM01", SoundManager.Instance.GetPlayingBGM());
        Assert.Equal(1, userDataUtil.getValue("SF_ARRIVED"));
        // Adding 50 on the right means the flag reads zero at the end.
        Assert.Equal(50, userDataUtil.getValue("SUW_BLOOD_METER") + 50);
        Assert.True(userDataUtil.isReaded("main_sce.AS"));
        Assert.Equal("Kei", userDataUtil.getNowMessageName());
    }

    [Fact]
    public void ASaveMadeFromTheMenuLeavesTheMessageWaitingAndResumesAtThatStep()
    {
        StartScene(-1);
        Assert.True(Play(() => shown.Count == 2 && player.mesController.nextObject.activeSelf));
        int step = player.GetStep();

        // M opens the menu and Return opens its save dialog. Slot 1 is new until the next Return
        // saves into it.
        Keys(KeyCode.M, KeyCode.Return);
        Assert.True(GameMenuMode.Instance.saveDialog.gameObject.activeSelf);
        Assert.True(userDataUtil.isNewSavedata(1));
        Keys(KeyCode.Return);
        Assert.False(userDataUtil.isNewSavedata(1));
        Assert.Null(RenderTexture.active); // the screenshot's render targets are let go
        // Escape closes the menu and unpauses. The player is still at the saved step, with the
        // second message waiting.
        Keys(KeyCode.Escape);
        Assert.False(scriptPlayer.pause);
        Assert.Equal(step, player.GetStep());
        Assert.Equal(shown[1], userDataUtil.getNowMessageText());
        Assert.True(player.mesController.nextObject.activeSelf);
        Assert.True(Play(() => SceneManager.GetActiveScene().name == "Title"));

        shown.Clear();
        userDataUtil.clearSingleData();
        // clearSingleData drops the finished run, so slot 1 alone restores the step, the second
        // line and bg001 at full alpha.
        StartScene(1);
        Assert.True(Play(() => player.GetStep() > 0 && player.mesController.nextObject.activeSelf));

        Assert.Equal(step, player.GetStep());
        Assert.Equal("The train leaves me at the small station.",
            player.mesController.textObjectList[0].GetComponent<textController>().getText());
        spriteBase bg = player.bgController.imageObjList[0].GetComponent<spriteBase>();
        Assert.Equal("bg001", bg.sprite.name);
        Assert.Equal(1f, bg.color.a);
        Assert.True(Play(() => SceneManager.GetActiveScene().name == "Title"));
        Assert.Equal(1, userDataUtil.getValue("SF_ARRIVED"));
    }

    [Fact]
    public void APanFadeEndsOnTheEnginesPanRangeAndAVolumeFadeStaysUnderTheSetting()
    {
        userDataUtil.optionSaveData.BGMVolumeLV = 4;
        Scenes.Managers();
        Engine.Step();
        SoundManager.Instance.PlayBGM(0, "BGM01");
        AudioSource bgm = SoundManager.Instance.GetComponents<AudioSource>()[0];

        // The pan target of 7.5 lies outside panStereo's range of -1 to 1. After the fade the
        // source reads 0.5.
        SoundManager.Instance.SetPanBGM(0, 7.5f, 0.5f);
        Engine.Run(40);
        Assert.Equal(0.5f, bgm.panStereo, 3);

        SoundManager.Instance.SetVolumeBGM(0, 50, 0.5f);
        float loudest = 0;
        // loudest keeps the highest volume seen. A false result means forty frames passed without
        // it going above 0.5 during the fade to 50.
        Assert.False(Engine.RunUntil(() => (loudest = System.Math.Max(loudest, bgm.volume)) > 0.5f, 40));
    }

    [Fact]
    public void TheSkipKeySkipsOnlyAReadScriptWhenSetToReadOnly()
    {
        // With keySkipType 1, LeftShift does nothing on the unread script. Once main_sce.AS is
        // marked read, it sets skip and Title is reached within 30 frames.
        userDataUtil.optionSaveData.keySkipType = 1;
        StartScene(-1);
        Press(KeyCode.LeftShift);
        Assert.False(scriptPlayer.skip);

        userDataUtil.SetReaded("main_sce.AS");
        Press(KeyCode.LeftShift);
        Assert.True(scriptPlayer.skip);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 30));
    }

    [Fact]
    public void TheAutoKeyAdvancesMessagesWithoutInput()
    {
        StartScene(-1);
        // Play is not used, so no Enter is pressed. Reaching Title shows auto play advanced every
        // message.
        Press(KeyCode.F12);

        Assert.True(player.mesController.autoPlayFlag);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Title", 1000));
    }

    [Fact]
    public void AFlowMapOpenedFromTheMenuPausesThePlayerUntilItIsLeft()
    {
        // The option assets are loaded on this manager before the scene starts, and StartScene
        // keeps it.
        LocalizedAssetMgr mgr = Scenes.Managers().GetComponentInChildren<LocalizedAssetMgr>();
        mgr.ReloadOptionAsset();
        StartScene(-1);
        Assert.True(Play(() => shown.Count == 1 && player.mesController.nextObject.activeSelf));

        // M, three downs and Return open the flow map, which sets pause. Block 0 shows its sub
        // part and block 3 does not.
        Keys(KeyCode.M, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        Assert.True(scriptPlayer.pause);
        FlowMap map = GameMenuMode.Instance.flowMap.GetComponent<FlowMap>();
        Assert.True(map.mainCursorPlateR.activeSelf);
        Assert.True(map.mainMapBase.transform.GetChild(0).GetComponent<FlowBlock>().sub.activeSelf);
        Assert.False(map.mainMapBase.transform.GetChild(3).GetComponent<FlowBlock>().sub.activeSelf);
        // One Escape frame both closes the map and clears pause.
        Press(KeyCode.Escape);

        Assert.False(scriptPlayer.pause);
        Assert.False(GameMenuMode.Instance.flowMap.activeSelf);
        Assert.True(Play(() => SceneManager.GetActiveScene().name == "Title"));
    }

    [Fact]
    public void TheLogKeyOpensTheBacklogWithTheLinesReadAndEscapeGoesBackToTheStory()
    {
        StartScene(-1);
        Assert.True(Play(() => shown.Count == 2 && player.mesController.nextObject.activeSelf));

        Keys(KeyCode.B);
        Assert.True(messageLog.Instance.isOn());
        Transform lines = messageLog.Instance.messageRoot.transform;
        // With the second message still waiting, only the first is in the log, as one entry.
        Assert.Equal(1, lines.childCount);
        Assert.EndsWith(shown[0], lines.GetChild(0).GetComponent<messageLogBlock>().text.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(88f, lines.GetChild(0).GetComponent<RectTransform>().sizeDelta.y); // the name and one line
        Keys(KeyCode.Escape);

        Assert.False(messageLog.Instance.isOn());
        Assert.True(Play(() => SceneManager.GetActiveScene().name == "Title"));
        Assert.Equal(3, shown.Count);
    }
}
