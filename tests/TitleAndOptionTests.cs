/*
 * Covers the title and option flows: the language button's cycle, a new game started in the
 * current language, Escape from the options with saving and clearing, Continue with no saves, the
 * yes/no dialog's callbacks, and reloading the option assets after a language switch. Most tests
 * boot to the title menu first. The last two build the dialog or the asset manager directly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleAndOptionTests : GameTest
{
    [Fact]
    public void TheLanguageSwitchCyclesTheFourLanguagesAndReloadsTheDialogMessages()
    {
        BootToTitle();
        TitleController title = Object.FindObjectOfType<TitleController>();

        var texts = new List<string>();
        var languages = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            // Title button 4 moves to the next language each click: 1, 2, 3, then back to 0. The
            // dialog message is reloaded with each language, giving four distinct texts. After the
            // wrap, both the manager and the saved option read 0.
            Click(title.buttonObjList[4]);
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
        BootToTitle();

        // Enter on the first title item starts a new game. The start script is the ja_jp one for
        // language 0, and the loading overlay is hidden by the first message.
        Keys(KeyCode.Return);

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

        Keys(KeyCode.LeftArrow);
        // LeftArrow changes the current option and Escape returns to Title. The Return below,
        // pressed five frames later during the logo slide, leaves the scene unchanged.
        Press(KeyCode.Escape);
        Assert.True(Engine.RunUntil(() => Scene == "Title", 100));

        Engine.Run(5);
        Keys(KeyCode.Return); // during the logo slide, with Options the saved menu item
        Assert.Equal("Title", Scene);
        // Backspace on the title asks to clear everything and Return confirms. The option key is
        // still in PlayerPrefs, and after Restart the interval level reads 3.
        Keys(KeyCode.Backspace);
        Assert.Equal(MessageDialog.CLEAR_ALL_MESSAGE, DialogText);
        Keys(KeyCode.Return);
        Assert.True(PlayerPrefs.HasKey(userDataUtil.OPTION_SAVEDATA_KEY));
        Restart();
        Assert.Equal(3, userDataUtil.optionSaveData.textintervalLV);
    }

    [Fact]
    public void ContinueWithNoSavesTellsSoAndEnterOnTheEmptyListLeavesTheLoadDialogOpen()
    {
        BootToTitle();
        // Down and Return pick Continue. With no saves a message shows, and two Returns then open
        // the option scene on its load dialog.
        Keys(KeyCode.DownArrow, KeyCode.Return);
        Assert.Equal(MessageDialog.NON_SAVEDATA_MESSAGE, DialogText);

        Keys(KeyCode.Return, KeyCode.Return);
        Assert.Equal("option", Scene);
        Assert.True(Object.FindObjectOfType<OptionMode>().loadDialog.activeSelf);

        Keys(KeyCode.Escape);
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void AYesNoDialogCallsTheCallbackOfTheAnswerGiven()
    {
        Scenes.Managers();
        Engine.Step();
        string answer = "";

        MessageDialog.Instance.OpenYesNoDialog("?\n???", () => answer += "yes", () => answer += "no");
        // The expected width is written as 98 + 3 * 44 = 230, where 3 is the length of the longer
        // line "???".
        Assert.Equal(98 + 3 * 44, MessageDialog.Instance.bg.GetComponent<Image>().rectTransform.sizeDelta.x);
        Engine.Run(10);
        // In the first dialog, Right and Return answer no. The second dialog has only a yes
        // callback, and Left and Return answer yes, so answer reads "noyes".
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

        // The common assets must be reloaded before the option assets, so that the option set
        // comes from the new language.
        mgr.SwitchToNextLanguage();
        mgr.ReloadCommonAsset();
        mgr.ReloadOptionAsset();

        Assert.True(mgr.IsOptionLoaded());
        Assert.Equal("word_us", mgr.GetMultiSpriteByName("word", "word_us").name);
    }
}
