/*
 * Boots the game, steps frames until Title is the active scene while tracking the logo's highest
 * alpha, then checks that the logo reached full opacity, the common assets loaded, the loading
 * overlay's first child is hidden and two starting values hold.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootFadesTheLogoAndLoadsTitle()
    {
        Image logo = Scenes.Boot();

        float maxAlpha = 0;
        bool loaded = Engine.RunUntil(() =>
        {
            maxAlpha = Mathf.Max(maxAlpha, logo.color.a);
            return SceneManager.GetActiveScene().name == "Title";
        }, 1000);

        Assert.True(loaded);
        Assert.Equal(1f, maxAlpha);
        Assert.True(LocalizedAssetMgr.Instance.IsCommonLoaded());
        Assert.False(OnLoadingUI.Instance.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(30, constValue.GetIntValue("FADE_TIME"));
        Assert.Equal(0, userDataUtil.getKeywordState("YOUGO_Y_08"));
    }
}
