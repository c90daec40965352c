/*
 * Tests the extras screens: the album, the flow map, the keyword dictionary, the ending list and
 * the side stories. The first three build their dialog directly after Start loads the managers and
 * localized assets, then drive it with key presses and clicks. The last two set flags, save system
 * data, boot to Title and move through the menus with Keys, then play the chosen script with
 * PlayToTitle until it waits on a message and Enter returns to Title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests : GameTest
{
    /// <summary>
    /// Loads the common assets for the given language index, then the option and album assets, and
    /// steps one frame before a test builds its dialog.
    /// </summary>
    void Start(int language = 0)
    {
        Scenes.Managers();
        LocalizedAssetMgr.Instance.LoadCommonAssetbyLanguageIndex(language);
        LocalizedAssetMgr.Instance.ReloadOptionAsset();
        LocalizedAssetMgr.Instance.ReloadAlbumAsset();
        Engine.Step();
    }

    [Fact]
    public void APictureUnlockedByItsFlagCountsInTheRateAndOpensInTheViewer()
    {
        Start();
        // Only this picture's flag is set, which gives the rate texts 7 and 33; the entry below it
        // does not open the viewer.
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_AL01_01");
        AlbumController album = Scenes.Album(null);
        Engine.Run(3);

        Assert.Equal("7", album.rateTextAll.GetComponent<Text>().text);
        Assert.Equal("33", album.rateTextPart.GetComponent<Text>().text);
        Press(KeyCode.Return);
        Assert.True(album.cgViewerObj.activeSelf);
        Assert.Equal("ev01_01", album.cgViewerObj.GetComponent<AlbumViewer>().imageObj.GetComponent<Image>().sprite.name);

        Press(KeyCode.Return);
        Engine.Run(3);
        Assert.False(album.cgViewerObj.activeSelf);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Engine.Run(3);
        Assert.False(album.cgViewerObj.activeSelf);
    }

    [Fact]
    public void TheFlowMapMovesItsCursorAndShowsReadScriptsAsRead()
    {
        Start();
        userDataUtil.SetReaded("main_sce.AS");
        FlowMap map = Scenes.Flow(null);
        Transform cells = map.mainMapBase.transform;

        // There is one cell per map position; cell 0 is shown because main_sce.AS is marked read,
        // while cell 3 is hidden.
        Assert.Equal(FlowData.mapSizeX * FlowData.mapSizeY, cells.childCount);
        Assert.True(cells.GetChild(0).gameObject.activeSelf);
        Assert.False(cells.GetChild(3).gameObject.activeSelf);
        Assert.True(map.mainCursorPlateR.activeSelf);
        Assert.Equal("序章", map.mainCursorPlateR.GetComponent<ChapterPlate>().text.GetComponent<Text>().text);

        Engine.Step();
        Press(KeyCode.RightArrow);
        // One step right moves the cursor 36 units, and clicking that same cell later leaves it
        // there.
        Assert.Equal(new Vector3(36, 0, 0), map.mainCursor.transform.localPosition);
        Assert.False(map.mainCursorPlateR.activeSelf);

        // With LeftControl pressed, a left arrow hides cell 0 and Backspace shows it again.
        Input.Press(KeyCode.LeftControl);
        Press(KeyCode.LeftArrow);
        Assert.False(cells.GetChild(0).gameObject.activeSelf);
        Press(KeyCode.Backspace);
        Assert.True(cells.GetChild(0).gameObject.activeSelf);

        Click(cells.GetChild(1).gameObject);
        Assert.Equal(new Vector3(36, 0, 0), map.mainCursor.transform.localPosition);
    }

    [Fact]
    public void TheKeywordDictionaryListsAGroupAndOpeningAWordMarksItRead()
    {
        Start();
        userDataUtil.addStartKeyword();
        KeywordDialog dialog = Scenes.Keywords(null);
        Engine.Step();
        ButtonGroup words = dialog.listupRoot.GetComponent<ButtonGroup>();
        Assert.Single(words.buttonList);
        Assert.True(words.buttonList[0].GetComponent<KeywordBlock>().newMark.activeSelf);

        Click(words.buttonList[0]);

        Assert.Equal("用語辞典", dialog.wordDetailName.GetComponent<Text>().text);
        Assert.True(dialog.wordDetailObject.activeSelf);
        // Opening the word sets its keyword state to 1.
        Assert.Equal(1, userDataUtil.getKeywordState("YOUGO_Y_08"));
        Press(KeyCode.Escape);
        Press(KeyCode.Escape);
        // After two Escapes and eight down presses the list still holds the one word, under the
        // filter heading checked below.
        for (int i = 0; i < 8; i++) Press(KeyCode.DownArrow);
        Assert.Single(words.buttonList);
        Assert.Equal("【 や 】", dialog.filterTextObject.GetComponent<Text>().text);
    }

    /// <summary>Runs frames until the script player waits on a message, presses Enter and waits for Title.</summary>
    static string PlayToTitle()
    {
        scriptPlayer player = null;
        // player is assigned inside the predicate so that its next marker can be checked; the run
        // gives false after its limit of 600.
        Assert.True(Engine.RunUntil(() => (player = Object.FindObjectOfType<scriptPlayer>()) != null && player.mesController.nextObject.activeSelf, 600));
        // Read before Enter, which takes the game back to Title.
        string shown = userDataUtil.getNowMessageText();
        Keys(KeyCode.Return);
        Assert.Equal("Title", Scene);
        return shown;
    }

    [Fact]
    public void TheEndingListCountsOpenedEndingsAndPlaysAnOpenedOne()
    {
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_END_00");
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_END_02");
        // Saving the system data before BootToTitle lets the boot read the two ending flags.
        userDataUtil.saveSystemData();
        BootToTitle();
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        Keys(KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Return);
        edlistDialog list = Object.FindObjectOfType<edlistDialog>();

        Assert.Equal("2　32", list.rateTextObj.GetComponent<Text>().text);
        Assert.Equal(2, edlistDialog.OpenedEndCount());
        Keys(KeyCode.RightArrow, KeyCode.Return);

        // The chosen ending's script path is set before it plays, and after the run end_03.AS
        // counts as read.
        Assert.Equal("SCRIPT/AS_ja_jp/AS/end_sce/end_03.AS", userDataUtil.start_script_name);
        Assert.Equal("結末03", PlayToTitle());
        Assert.True(userDataUtil.isReaded("end_03.AS"));
    }

    [Fact]
    public void AnUnlockedSideStoryPlays()
    {
        userDataUtil.setValue("SSF_FLAG_BEGIN", "bitset", "SSF_END_45");
        userDataUtil.saveSystemData();
        // Language index 1 is saved in the options, so the script path below lies under AS_en_us.
        userDataUtil.optionSaveData.languageIdx = 1;
        userDataUtil.saveOption();
        BootToTitle();
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.SUBSTORY;
        SceneManager.LoadSceneAsync("option");
        Engine.Run(61);
        subStoryDialog dialog = Object.FindObjectOfType<subStoryDialog>();

        Keys(KeyCode.RightArrow);
        // Right moves to another entry and the thumbnail hides; Left comes back to the unlocked
        // entry, whose sprite name is compared in lower case.
        Assert.False(dialog.thumnailObj.activeSelf);
        Keys(KeyCode.LeftArrow);
        Assert.Equal("EV_Another_2".ToLower(), dialog.thumnailObj.GetComponent<Image>().sprite.name);
        Keys(KeyCode.Return);

        Assert.Equal("SCRIPT/AS_en_us/AS/g_etc/g_omake_2.as", userDataUtil.start_script_name);
        Assert.Equal("Side story 2", PlayToTitle());
    }
}
