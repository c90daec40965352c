using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleAndOptionTests : GameTest
{
    [Fact]
    public void TheLanguageSwitchCyclesTheFourLanguagesAndReloadsTheDialogMessages()
    {
        Scenes.Managers();
        TitleController title = Scenes.Title();
        Engine.Step();

        var texts = new List<string>();
        var languages = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            title.buttonObjList[4].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            languages.Add(LocalizedAssetMgr.Instance.GetLanguageIndexNow());
            texts.Add(MessageDialog.ALBUM_INFO_MESSAGE_1);
        }

        Assert.Equal(new[] { 1, 2, 3, 0 }, languages);
        Assert.Equal(4, new HashSet<string>(texts).Count);
        Assert.Equal("表示したい画像を選んでください", texts[3]);
        Assert.Equal(0, userDataUtil.optionSaveData.languageIdx);
    }

    [Fact]
    public void NewGameFromTheTitlePlaysTheOpeningOfTheLanguage()
    {
        Scenes.Managers();
        boot.BootInit();
        LocalizedAssetMgr.Instance.LoadCommonAssetbyLanguageIndex(0);
        TitleController title = Scenes.Title();
        Engine.sceneContents["scriptPlayer"] = () => Scenes.ScriptPlayer();
        Engine.Step();

        title.buttonStart();

        Assert.True(Engine.RunUntil(() => userDataUtil.getNowMessageText() == "また夏が来た。", 600));
        Assert.Equal("scriptPlayer", SceneManager.GetActiveScene().name);
        Assert.Equal("SCRIPT/AS_ja_jp/AS/main_sce.AS", userDataUtil.start_script_name);
        Assert.False(OnLoadingUI.Instance.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void EscapeInTheOptionsReturnsToTitleWithTheOptionsSaved()
    {
        BootToTitle();
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        Assert.Equal("option", Scene);

        Keys(KeyCode.LeftArrow, KeyCode.Escape);

        Assert.Equal("Title", Scene);
        Restart();
        Assert.Equal(3, userDataUtil.optionSaveData.textintervalLV);
    }

    [Fact]
    public void ContinueWithNoSavesTellsSoAndEnterOnTheEmptyListLeavesTheLoadDialogOpen()
    {
        BootToTitle();
        Keys(KeyCode.DownArrow, KeyCode.Return);
        Assert.Equal(MessageDialog.NON_SAVEDATA_MESSAGE, DialogText);

        Keys(KeyCode.Return, KeyCode.Return);
        Assert.Equal("option", Scene);
        Assert.True(Object.FindObjectOfType<OptionMode>().loadDialog.activeSelf);

        Keys(KeyCode.Escape);
        Assert.Equal("Title", Scene);
    }

    void SaveSlot(int index, string date)
    {
        userDataUtil.save(0, index, 0);
        string key = userDataUtil.SINGLE_SAVEDATA_KEY + index;
        var data = JsonUtility.FromJson<userDataUtil.ScriptSaveData>(PlayerPrefs.GetString(key));
        data.savingDate = date;
        PlayerPrefs.SetString(key, JsonUtility.ToJson(data));
        File.Delete(Path.Combine(dataPath, "sv_single_" + index + ".dat"));
    }

    [Fact]
    public void TheSaveListShowsSavedSlotsDeleteRemovesOneAndSortOrdersByDate()
    {
        Scenes.Managers();
        Scenes.Capture(null);
        savedataSeri seri = Scenes.Seri(null);
        Engine.Step();
        SaveSlot(1, "2026/01/03 10:00:00");
        SaveSlot(2, "2026/01/01 10:00:00");
        SaveSlot(3, "2026/01/02 10:00:00");
        userDataUtil.save(0, 4, 0);

        savedataUIDialog list = Scenes.SaveDialog("load", null, 1);
        list.gameObject.SetActive(true);
        Engine.Step();
        Assert.Equal(4, list.contentsRoot.GetComponent<ButtonGroup>().buttonList.Count);

        seri.OpenMenu(4, 0, null);
        seri.Step1Menu.GetComponent<ButtonGroup>().SetSelect(2);
        seri.clickEnter();
        MessageDialog.Instance.clickYes();
        Assert.True(userDataUtil.isNewSavedata(4));
        Assert.False(File.Exists(Path.Combine(dataPath, "sv_single_4.dat")));

        userDataUtil.UpdateAllSingleSaveData();
        seri.OpenMenu(1, 0, null);
        seri.Step1Menu.GetComponent<ButtonGroup>().SetSelect(0);
        seri.clickEnter();
        seri.StepOrder.GetComponent<ButtonGroup>().SetSelect(1);
        seri.clickEnter();
        MessageDialog.Instance.clickYes();

        userDataUtil.UpdateAllSingleSaveData();
        var order = userDataUtil.GetSaveListGroup(0);
        order.Sort((a, b) => a.groupOrder - b.groupOrder);
        Assert.Equal(new[] { "script_save_data_2", "script_save_data_3", "script_save_data_1" }, order.ConvertAll(d => d.key));
    }

    [Fact]
    public void AYesNoDialogCallsTheCallbackOfTheAnswerGiven()
    {
        Scenes.Managers();
        Engine.Step();
        string answer = "";

        MessageDialog.Instance.OpenYesNoDialog("?", () => answer += "yes", () => answer += "no");
        Engine.Run(10);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Engine.Run(10);
        MessageDialog.Instance.OpenYesNoDialog("?", () => answer += "yes");
        Engine.Run(10);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.Return);
        Engine.Run(10);

        Assert.Equal("noyes", answer);
        Assert.False(MessageDialog.Instance.isOpened());
    }

    [Fact]
    public void ReloadingTheOptionSetAfterALanguageSwitchLoadsTheNewLanguage()
    {
        var mgr = new GameObject("mgr").AddComponent<LocalizedAssetMgr>();
        mgr.LoadCommonAssetbyLanguageIndex(0);
        mgr.ReloadOptionAsset();

        mgr.SwitchToNextLanguage();
        mgr.ReloadCommonAsset();
        mgr.ReloadOptionAsset();

        Assert.True(mgr.IsOptionLoaded());
        Assert.Equal("word_us", mgr.GetMultiSpriteByName("word", "word_us").name);
    }
}
