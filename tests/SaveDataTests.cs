/*
 * Covers persistence under the per-test dataPath: option and system data written and read back,
 * the language kept when no option file exists, and saves deleted, moved or sorted on the organise
 * screen. Each organise test makes saves, then uses Restart and BootToTitle so that the screen
 * sees only what was written to disk. Organise enters that screen by setting the option mode and
 * loading the option scene. Listed reads the slots it shows.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void OptionAndSystemDataSurviveARestart()
    {
        userDataUtil.optionSaveData.textintervalLV = 2;
        userDataUtil.optionSaveData.languageIdx = 3;
        userDataUtil.optionSaveData.textColor = new Color(0.5f, 0.25f, 1f, 1f);
        userDataUtil.setValue("SSF_SAVED", 7);
        userDataUtil.SetReaded("s01.AS");
        userDataUtil.saveOption();
        userDataUtil.saveSystemData();

        // A partial restart: only option and system data are dropped and reloaded, unlike Restart,
        // which also resets other static state.
        Engine.Reset();
        userDataUtil.optionSaveData = new userDataUtil.OptionData();
        userDataUtil.SystemDataTable.Clear();
        userDataUtil.loadOption();
        userDataUtil.loadSystemData();

        Assert.Equal(2, userDataUtil.optionSaveData.textintervalLV);
        Assert.Equal(3, userDataUtil.optionSaveData.languageIdx);
        Assert.Equal(new Color(0.5f, 0.25f, 1f, 1f), userDataUtil.optionSaveData.textColor);
        Assert.Equal(7, userDataUtil.getValue("SSF_SAVED"));
        Assert.True(userDataUtil.isReaded("s01.AS"));
        Assert.True(File.Exists(Path.Combine(dataPath, "sv_option.dat")));
    }

    [Fact]
    public void WithNoOptionFileTheDefaultLanguageIsKept()
    {
        // No option file has been written to this fresh dataPath, so loadOption replaces the 2
        // with 0.
        userDataUtil.optionSaveData.languageIdx = 2;
        userDataUtil.loadOption();

        Assert.Equal(0, userDataUtil.optionSaveData.languageIdx);
    }

    [Fact]
    public void ASaveDeletedOnTheOrganiseScreenStaysDeletedAfterAQuitAndAFreshStart()
    {
        // The managers and capture are built only so that save can run. Restart then drops them,
        // keeping only the written file.
        Scenes.Managers();
        Scenes.Capture(null);
        userDataUtil.save(0, 1, 0);
        Restart();
        BootToTitle();
        Organise();
        Keys(KeyCode.Return, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        Assert.Equal(MessageDialog.DELETE_MESSAGE, DialogText);
        // LeftArrow and Return answer yes to the delete. The next Return leaves the list empty,
        // which brings up the no-save message.
        Keys(KeyCode.LeftArrow, KeyCode.Return, KeyCode.Return);
        Assert.Equal(MessageDialog.NON_SAVEDATA_MESSAGE, DialogText);
        Keys(KeyCode.Escape, KeyCode.Escape);
        Assert.Equal("Title", Scene);
        WaitForTitleMenu();
        // Escape on the title menu sets Engine.quitRequested. The Restart then acts as the fresh
        // start after quitting.
        Keys(KeyCode.Escape);
        Assert.True(Engine.quitRequested);

        Restart();
        BootToTitle();
        Organise();

        Assert.Equal(MessageDialog.NON_SAVEDATA_MESSAGE, DialogText);
    }

    /// <summary>The save slots the organise screen lists, in the order shown.</summary>
    static int[] Listed()
    {
        savedataUIDialog list = Object.FindObjectOfType<OptionMode>().seriDialog.GetComponent<savedataUIDialog>();
        // Each block in the list's ButtonGroup reports its save index, in button order.
        return list.contentsRoot.GetComponent<ButtonGroup>().buttonList.ConvertAll(b => b.GetComponent<savedataUIBlock>().GetSaveIndex()).ToArray();
    }

    [Fact]
    public void OnTheOrganiseScreenAMovedSaveIsListedInItsNewGroupAndASortedGroupInItsOrder()
    {
        Scenes.Managers();
        Scenes.Capture(null);
        // Slot i + 1 gets day days[i]: slot 1 day 3, slot 2 day 1, slot 3 day 2, slot 4 day 5.
        // Sorting by day after slot 4 is moved gives 2, 3, 1. Slot 4 then appears alone under the
        // group of filter icon 2.
        int[] days = { 3, 1, 2, 5 };
        for (int i = 0; i < days.Length; i++)
        {
            userDataUtil.SetSaveDataDay(days[i]);
            userDataUtil.save(0, i + 1, 0);
        }
        Restart();
        BootToTitle();
        Organise();
        Assert.Equal(new[] { 1, 2, 3, 4 }, Listed());

        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.DownArrow, KeyCode.Return);
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        Assert.Equal(MessageDialog.MOVE_OK_MESSAGE, DialogText);
        Keys(KeyCode.Return, KeyCode.Return, KeyCode.UpArrow, KeyCode.Return);
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.LeftArrow, KeyCode.Return);
        Assert.Equal(MessageDialog.SORT_OK_MESSAGE, DialogText);
        Keys(KeyCode.Return);

        Restart();
        BootToTitle();
        Organise();
        Assert.Equal(new[] { 2, 3, 1 }, Listed());
        Click(Object.FindObjectOfType<OptionMode>().seriDialog.GetComponent<savedataUIDialog>().filterIconList[2]);
        Assert.Equal(new[] { 4 }, Listed());
    }

    /// <summary>The organise screen: nothing on Title opens it, so the mode is set as its callers set it.</summary>
    static void Organise()
    {
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.SERIDIALOG;
        // The load is asynchronous, so 61 frames are run before the screen is used.
        SceneManager.LoadSceneAsync("option");
        Engine.Run(61);
    }
}
