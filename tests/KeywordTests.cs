/*
 * Checks the keyword dictionary in two ways: each language index loads its own table with the same
 * keyword IDs, group indices and group headings, and keywords unlocked through the hidden options
 * persist through a full Restart and boot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeywordTests : GameTest
{
    [Theory]
    [InlineData(0, "用語辞典", "【 あ 】")]
    [InlineData(1, "Dictionary of Terms", "【 A 】")]
    [InlineData(2, "用语辞典", "【 A 】")]
    [InlineData(3, "用語辭典", "【 A 】")]
    public void EachLanguageHasItsKeywordTable(int language, string name, string group1)
    {
        // A bare GameObject with the manager is enough here, with no scene booted, because loading
        // the common assets for a language fills the static KeywordData tables read below.
        new GameObject("mgr").AddComponent<LocalizedAssetMgr>().LoadCommonAssetbyLanguageIndex(language);

        KeywordData.KeywordSingle k = KeywordData.getKeywordDataOneByID("YOUGO_Y_08");

        Assert.Equal(name, k.showName);
        Assert.Equal(8, k.groupIndex);
        Assert.Equal(11, KeywordData.groupTextList.Length);
        Assert.Equal(group1, KeywordData.groupTextList[1]);
        Assert.Contains(k, KeywordData.getKeywordData(8));
    }

    [Fact]
    public void KeywordsUnlockedOnTheHiddenOptionsPageAreStillUnlockedAfterAFreshStart()
    {
        // Here i runs from 0 to 4, setting SSF_END_00 to SSF_END_04. The flags are saved to disk
        // so that they outlast the Restart further down.
        for (int i = 0; i < 5; i++) userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_END_0" + i);
        userDataUtil.saveSystemData();
        userDataUtil.optionSaveData.languageIdx = 1;
        userDataUtil.saveOption();
        BootToTitle();
        // From the title, two downs and Enter open the option scene. The hidden-options page is
        // then the one opened by the dialog's first Button.
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        OptionDialog options = Object.FindObjectOfType<OptionDialog>();
        Click(options.GetComponentInChildren<Button>().gameObject);
        OpenhideOption page = options.GetComponentInChildren<OpenhideOption>();
        Click(page.buttonGroup.GetComponent<ButtonGroup>().buttonList[4]);
        Assert.Equal(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV5, DialogText);
        Assert.Equal(-1, userDataUtil.getKeywordState("YOUGO_A_01"));
        // LeftArrow moves to the yes answer and Return confirms it. The keyword state goes from -1
        // to 0 only after that answer.
        Keys(KeyCode.LeftArrow, KeyCode.Return);
        Assert.Equal(0, userDataUtil.getKeywordState("YOUGO_A_01"));

        // Restart clears the keyword table and reloads from the same dataPath. A 0 after the boot
        // therefore shows that the unlock was written, not just kept in memory.
        Restart();
        BootToTitle();

        Assert.Equal(0, userDataUtil.getKeywordState("YOUGO_A_01"));
    }
}
