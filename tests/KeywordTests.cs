using UnityEngine;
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
        new GameObject("mgr").AddComponent<LocalizedAssetMgr>().LoadCommonAssetbyLanguageIndex(language);

        KeywordData.KeywordSingle k = KeywordData.getKeywordDataOneByID("YOUGO_Y_08");

        Assert.Equal(name, k.showName);
        Assert.Equal(8, k.groupIndex);
        Assert.Equal(11, KeywordData.groupTextList.Length);
        Assert.Equal(group1, KeywordData.groupTextList[1]);
        Assert.Contains(k, KeywordData.getKeywordData(8));
    }
}
