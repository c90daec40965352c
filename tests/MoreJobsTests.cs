/*
 * Drives single option and album screens end to end. Most tests call Start, which builds managers
 * and option assets directly with no title. The album tests reach the album through the title menu
 * instead, and the music room test saves its unlock flag before booting so that the boot reads it.
 * State flows through userDataUtil.optionSaveData and the SoundManager, which the tests check
 * after simulated keys and clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MoreJobsTests : GameTest
{
    /// <summary>
    /// Stands in for a boot: managers, boot state, language 0 and its option assets, then one frame
    /// so the new components initialise before a screen is built.
    /// </summary>
    void Start()
    {
        Scenes.Managers();
        boot.BootInit();
        LocalizedAssetMgr.Instance.LoadCommonAssetbyLanguageIndex(0);
        LocalizedAssetMgr.Instance.ReloadOptionAsset();
        Engine.Step();
    }

    [Fact]
    public void TheSoundPageSwitchesACharacterVoiceAndCyclesTheSystemVoice()
    {
        Start();
        SoundOption page = Scenes.SoundPage(null);
        Engine.Step();

        // The cursor starts on the first character button. One Return switches that voice off,
        // plays its sample and swaps the sprite to voice_off0. A second Return swaps the sprite
        // back to voice_on0.
        Press(KeyCode.Return);
        Engine.Step();
        Assert.False(userDataUtil.optionSaveData.CharaVoice[0]);
        Assert.Equal("sv00_33", SoundManager.Instance.m_nowPlayingVoice);
        Image button = page.charaButtonList[0].GetComponent<Image>();
        Assert.Equal("voice_off0", button.sprite.name);
        Press(KeyCode.Return);
        Engine.Step();
        Assert.Equal("voice_on0", button.sprite.name);

        OptionSelectChecker voice = page.optionList[1].GetComponent<OptionSelectChecker>();
        // Down moves to the system voice row and eight Rights move along it. Each Return then
        // records the type: 8, 9, 10, then 8 again, so the cycle wraps after 10. The last sample
        // played is sv08_34, matching type 8.
        Press(KeyCode.DownArrow);
        for (int i = 0; i < 8; i++) Press(KeyCode.RightArrow);
        var types = new System.Collections.Generic.List<int>();
        for (int i = 0; i < 4; i++)
        {
            Press(KeyCode.Return);
            types.Add(userDataUtil.optionSaveData.SystemVoiceType);
        }
        Assert.Equal(new[] { 8, 9, 10, 8 }, types);
        Assert.Equal("sv08_34", SoundManager.Instance.m_nowPlayingVoice);
    }

    [Fact]
    public void AHiddenOptionOpensOnlyAfterAnEndingAndAYes()
    {
        Start();
        // With only SSF_END_00 and SSF_END_01 set, button 1 of the hidden page is visible and
        // button 2 is not. The twenty frames let the page settle before it is read.
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_END_00");
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_END_01");
        OptionDialog options = Scenes.Options(null);
        Engine.Step();
        Click(options.GetComponentInChildren<Button>().gameObject);
        OpenhideOption page = options.GetComponentInChildren<OpenhideOption>();
        Engine.Run(20);

        ButtonGroup buttons = page.buttonGroup.GetComponent<ButtonGroup>();
        Assert.True(buttons.buttonList[1].activeSelf);
        Assert.False(buttons.buttonList[2].activeSelf);
        Click(buttons.buttonList[1]);
        Assert.True(MessageDialog.Instance.isOpened());
        // Answering yes sets readedAll, selects the button's dot, and makes isReaded report a
        // script as read.
        Keys(KeyCode.LeftArrow, KeyCode.Return);

        Assert.True(userDataUtil.optionSaveData.readedAll);
        Assert.True(page.buttonCheckerList[1].GetComponent<OptionDotPart>().selected);
        Assert.True(userDataUtil.isReaded("s07.AS"));
    }

    [Fact]
    public void ContinueLoadsASaveFromTheOptionSceneAndResumesIt()
    {
        Start();
        Scenes.Capture(null);
        Engine.Step();
        // The save is made with the script name set. clearSingleData then drops the in-memory run,
        // so the resumed state can only come from the save. The assertion below waits for step 6,
        // the first argument to save.
        userDataUtil.setLastScriptFile("SCRIPT/AS_ja_jp/AS/main_sce.AS");
        userDataUtil.save(6, 3, 0);
        userDataUtil.clearSingleData();

        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.LOADDIALOG;
        OptionMode mode = Scenes.OptionScene();
        scriptPlayer player = null;
        // sceneContents builds the scriptPlayer scene when it loads. The lambda captures the new
        // player, which stays null until then, and the wait condition checks for that.
        Engine.sceneContents["scriptPlayer"] = () => player = Scenes.ScriptPlayer();
        Engine.Step();
        Press(KeyCode.Return);

        Assert.True(Engine.RunUntil(() => player != null && player.GetStep() == 6 && player.mesController.nextObject.activeSelf, 600));
        Assert.Equal("電車は小さな駅に僕を降ろして去っていく。", player.mesController.textObjectList[0].GetComponent<textController>().getText());
    }

    [Fact]
    public void AGroupIconChosenInTheSaveDialogIsKeptForThatGroup()
    {
        Start();
        Scenes.Capture(null);
        Engine.Step();
        // One save exists so the load dialog has a group to show. Selector, Right and Return pick
        // icon 32 for group 0 and close the selector.
        userDataUtil.save(0, 1, 0);
        savedataUIDialog dialog = Scenes.SaveDialog("load", null, 1);
        dialog.gameObject.SetActive(true);
        Engine.Step();

        Click(dialog.iconSelectorButton);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);

        Assert.False(dialog.iconSelector.activeSelf);
        Assert.Equal(32, userDataUtil.optionSaveData.saveGroupIcon[0]);
        Assert.Equal("iconTextureList_32", dialog.filterIconList[0].GetComponent<Image>().sprite.name);

        // After filter icon 9 is clicked, the selector button no longer opens the selector. The
        // following keys therefore leave group 0 at icon 32.
        Click(dialog.filterIconList[9]);
        Click(dialog.iconSelectorButton);
        Assert.False(dialog.iconSelector.activeSelf);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Return);
        Assert.Equal(32, userDataUtil.optionSaveData.saveGroupIcon[0]);
    }

    /// <summary>Title, Other, Album: the album scene as a player opens it.</summary>
    static AlbumController OpenAlbum()
    {
        // Three downs and Return pick the title's Other entry, and the second Return picks Album.
        BootToTitle();
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.Return);
        Assert.Equal("album", Scene);
        return Object.FindObjectOfType<AlbumController>();
    }

    [Fact]
    public void TheMusicRoomOpenedFromTheAlbumPlaysOnlyUnlockedPieces()
    {
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_ALB_BGM03");
        userDataUtil.saveSystemData();
        AlbumController album = OpenAlbum();

        Click(album.charaSoundButtonObj);
        Click(album.sound_selectorObj);
        Transform pieces = album.bgmPlayer.GetComponent<AlbumMusicControl>().contentRoot.transform;
        // The music room lists 40 pieces. Piece 2 is locked, shows question marks, and clicking it
        // leaves BGM08 playing. The unlocked piece 3 switches the music to BGM03.
        Assert.Equal(40, pieces.childCount);
        Assert.Equal("？？？？？", pieces.GetChild(2).GetComponent<AlbumBGMBlock>().text.GetComponent<Text>().text);
        Click(pieces.GetChild(2).gameObject);
        Assert.Equal("BGM08", SoundManager.Instance.GetPlayingBGM());
        Click(pieces.GetChild(3).gameObject);
        Assert.Equal("BGM03", SoundManager.Instance.GetPlayingBGM());

        // Escape closes only the player, so the scene stays album.
        Keys(KeyCode.Escape);
        Assert.False(album.bgmPlayer.activeSelf);
        Assert.Equal("album", Scene);
    }

    [Fact]
    public void TheCharacterViewerOpenedFromTheAlbumKeepsAChangeOnEnterAndRevertsOneOnEscape()
    {
        AlbumController album = OpenAlbum();
        spriteBase chara = album.charaMain.GetComponent<spriteBase>();

        Click(album.charaSoundButtonObj);
        Keys(KeyCode.Return);
        Assert.True(album.chara_setting_parts.activeSelf);
        Assert.False(album.main_parts.activeSelf);
        // Down, Down, Right change the pose to sprite c010201s0. Enter stores pose 1 in
        // AlbumPose[0] and returns to the main parts.
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.RightArrow);
        Assert.Equal("c010201s0", chara.sprite.name);
        Keys(KeyCode.Return);
        Assert.Equal(1, userDataUtil.optionSaveData.AlbumPose[0]);
        Assert.False(album.chara_setting_parts.activeSelf);
        Assert.True(album.main_parts.activeSelf);

        Click(album.charaSoundButtonObj);
        Keys(KeyCode.Return, KeyCode.RightArrow);
        Assert.Equal("c010101s0", chara.sprite.name);
        GameObject face = album.chara_setting_parts.GetComponentInChildren<AlbumCharaSetController>().faceMenuObj;
        // Only the pointer moves here, with no key; twelve frames give the hovered row's arrows
        // time to move.
        Input.mousePosition = face.transform.position;
        Engine.Run(12);
        Assert.True(face.GetComponent<AlbumCharaSetMenuItem>().ButtonImageObjL.transform.localPosition.x < -2); // the hovered row's arrows swing
        // Escape discards the unsaved change to c010101s0. The sprite goes back to the stored pose
        // 1, c010201s0.
        Keys(KeyCode.Escape);

        Assert.Equal(1, userDataUtil.optionSaveData.AlbumPose[0]);
        Assert.Equal("c010201s0", chara.sprite.name);
        Assert.False(album.chara_setting_parts.activeSelf);
    }

    [Fact]
    public void AnUnlockedAlbumMovieIsPlayedToItsEnd()
    {
        Start();
        // The album assets must be reloaded on the manager, and SSF_ALM_00 set, before the album
        // is built.
        LocalizedAssetMgr.Instance.ReloadAlbumAsset();
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_ALM_00");
        AlbumController album = Scenes.Album(null);
        Engine.Run(3);

        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        movieController movie = album.movieControllerObj.GetComponent<movieController>();
        Assert.True(movie.isPlaying());
        // While the movie plays no BGM is reported. Five frames later the movie has ended and
        // BGM08 plays again.
        Assert.Equal("", SoundManager.Instance.GetPlayingBGM());

        Engine.Run(5);
        Assert.False(movie.isPlaying());
        Assert.Equal("BGM08", SoundManager.Instance.GetPlayingBGM());
    }
}
