/*
 * Shows an in-game glossary dialog that lists unlocked keywords one group at a time and opens a
 * detail view for a chosen term. The dialog runs in three modes: group select, word select and
 * word detail. SetSelectGroup is the single place that switches the mode and shows the panels and
 * buttons that match it. Update's keyboard handling, the Enter, Esc and Space handlers and the row
 * click callback all move between modes by calling SetupWordList to rebuild the list and then
 * SetSelectGroup. The select field tracks the highlighted row for key navigation, and SetScroll
 * turns it into a scroll position so that row stays in view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

public static partial class KeywordData
{
    /// <summary>
    /// Plain data record for one keyword: display name, reading, owning group, the key used to look
    /// up its unlock state in user data, and the body text.
    /// </summary>
    public class KeywordSingle
    {
        /// <summary>
        /// Parameters come in the order show name, reading, group, key, content, which differs from
        /// the field order below, so positional callers must follow this signature.
        /// </summary>
        public KeywordSingle(string _showName, string _readName, int _groupIndex, string _indexKey,string _contentText)
        {
            showName = _showName;
            readName = _readName;
            indexKey = _indexKey;
            contentText = _contentText;
            groupIndex = _groupIndex;
        }

        public string showName;
        public string readName;
        public string indexKey;
        public string contentText;
        public int groupIndex;
    }
}

public class KeywordDialog : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned once per visible keyword row; each clone needs a KeywordBlock component and
    /// becomes a child of listupRoot.
    /// </summary>
    public GameObject blockPrefab;
    /// <summary>
    /// Parent of the row blocks. It also carries the ButtonGroup that tracks the highlighted row,
    /// and SetupWordList destroys all its children on every rebuild.
    /// </summary>
    public GameObject listupRoot;
    public GameObject scrollObj;
    public GameObject backArea;

    public GameObject filterGroup;
    public GameObject filterTextObject;

    public GameObject wordListObject;
    public GameObject wordDetailObject;
    public GameObject wordDetailName;
    public GameObject wordDetailNameRead;
    public GameObject wordDetailContent;
    public GameObject wordDetailScroll;

    public GameObject buttonOkObject;
    public GameObject buttonFrontObject;
    public GameObject buttonBackObject;

    public GameObject inforbarObject;

    /// <summary>
    /// Highlighted row number in the visible list, not the data index; key navigation writes it and
    /// SetScroll reads it.
    /// </summary>
    private int select = 0;
    /// <summary>
    /// Current group, used to fetch keyword data and as the index into KeywordData.groupTextList
    /// for the filter caption; key navigation keeps it between 0 and 11.
    /// </summary>
    private int selectedGroupIndex = 0;
    /// <summary>
    /// One page of rows; Page Up and Page Down move the highlight by this many.
    /// </summary>
    const int PageStep = NUM_WORD_PER_PAGE;

    public int GetGroupIndex()
    {
        return selectedGroupIndex;
    }

    public enum MODE
    {
        GROUP_SELECT = 0,
        WORD_SELECT,
        WORD_DETAIL
    }
    /// <summary>
    /// Starts as WORD_SELECT, but Init switches it to GROUP_SELECT whenever the object is enabled.
    /// </summary>
    MODE selectMode = MODE.WORD_SELECT;

    const int NUM_WORD_PER_PAGE = 13;

    ButtonGroup _wordListGroup;
    /// <summary>
    /// Looks up the ButtonGroup on first use and caches it; if none is found the field stays null
    /// and the lookup repeats on the next access, as in the two getters below.
    /// </summary>
    private ButtonGroup wordListGroup
    {
        get
        {
            if (_wordListGroup == null)
            {
                _wordListGroup = listupRoot.GetComponent<ButtonGroup>();
            }
            return _wordListGroup;
        }
    }

    ButtonGroup _filterGroup;
    private ButtonGroup filterBGroup
    {
        get
        {
            if (_filterGroup == null)
            {
                _filterGroup = filterGroup.GetComponent<ButtonGroup>();
            }
            return _filterGroup;
        }
    }


    ScrollRect _scroll;
    private ScrollRect scroll
    {
        get
        {
            if (_scroll == null)
            {
                _scroll = scrollObj.GetComponent<ScrollRect>();
            }
            return _scroll;
        }
    }

    /// <summary>
    /// Resets the dialog to group 0 in group-select mode. Clicking a filter entry loads that
    /// group's words and goes straight to word select; clickSelectFlag starts false here and
    /// SetSelectGroup sets it per mode.
    /// </summary>
    public void Init()
    {
        filterBGroup.clickSelectFlag = false;

        filterBGroup.SetClickCallBack((index) =>
        {
            SetupWordList(index);
            SetSelectGroup(MODE.WORD_SELECT);
        });

        SetupWordList(0);
        SetSelectGroup(MODE.GROUP_SELECT);
        SetScroll();
    }

    /// <summary>
    /// Plays system voice 70 and re-runs Init each time the dialog is shown, so reopening always
    /// starts from group 0 with no row highlighted.
    /// </summary>
    void OnEnable()
    {
        SystemSoundPlayer.playSystemVoice(70);
        Init();
    }

    /// <summary>
    /// Row click handler passed to each KeywordBlock. From group select, any click first rebuilds
    /// the current group's list and moves to word select. When word is true it then opens the
    /// detail for the given group and data index. clickEnter calls it with word false only to leave
    /// group select.
    /// </summary>
    void doCallBack(int index, int group, bool word)
    {
        //何か押したらリスト再描画もしておく
        if (selectMode == MODE.GROUP_SELECT)
        {
            SetupWordList(selectedGroupIndex);
            SetSelectGroup(MODE.WORD_SELECT);
        }

        if (word == false) return;

        SetupDetail( group, index);
    }

    /// <summary>
    /// Maps the highlighted row to a vertical scroll position where 1 is the top. n is how many
    /// rows lie beyond the first page, at least 1, and s is how far the highlight sits past the
    /// last row of the first page. Example: 20 rows and select 15 give n = 7, s = 3 and 1 - 3/7 ≈
    /// 0.57. With 13 rows or fewer and select under 13, s is 0 and the list stays at the top.
    /// </summary>
    private void SetScroll()
    {
        int n = wordListGroup.buttonList.Count;
        n -= NUM_WORD_PER_PAGE;
        if (n <= 0) n = 1;

        int s = select - NUM_WORD_PER_PAGE + 1;
        if (s < 0) s = 0;

        float f = 1 - (float)s / n;

        scroll.verticalNormalizedPosition = f;
    }

    void Update()
    {
        // While a message dialog is open, list updates are turned off and all keyboard input is
        // ignored; the flag is set back to true on every frame in which no message dialog is open.
        if (MessageDialog.Instance.isOpened())
        {
            wordListGroup.updateFlag = false;
            return;
        }
        wordListGroup.updateFlag = true;

        //マウスがスクロール範囲にあればそっち優先
        bool mouseIn = inputEvent.Instance.isMouseInGameObject(scrollObj);
        if (mouseIn == true)
        {
            if (this.selectMode == MODE.GROUP_SELECT)
            {

            }
        }
        else
        {
            //範囲外をクリックしてもやめる
            bool back = inputEvent.Instance.isMouseInGameObject(backArea);
        }

        //キーボードイベントの処理
        {
            // Reads the four navigation events; because of the else-if, up-type keys win over
            // down-type keys in the same frame, and what each does depends on the mode.
            bool pushUp = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP);
            bool pushDown = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN);
            bool pushPageUp = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_PAGE_UP);
            bool pushPageDown = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_PAGE_DOWN);
            if (pushUp | pushPageUp)
            {
                if (this.selectMode == MODE.WORD_SELECT)
                {
                    // Starts from the ButtonGroup's selected row rather than the select field, and
                    // stops at row 0.
                    int step = pushPageUp ? PageStep : 1;
                    select = Mathf.Max(0, wordListGroup.selected - step);
                    wordListGroup.SetSelect(select);
                }
                else if (this.selectMode == MODE.GROUP_SELECT)
                {
                    // In group select, up steps to the previous group and stops at 0.
                    // SetGroupSelector syncs the filter highlight and takes back the index it
                    // returns, and then the list is rebuilt with no row highlighted.
                    selectedGroupIndex--;
                    if (selectedGroupIndex < 0) selectedGroupIndex = 0;
                    SetGroupSelector();
                    SetupWordList(selectedGroupIndex);
                    wordListGroup.SetNonSelect();
                }
                else if (this.selectMode == MODE.WORD_DETAIL)
                {
                    // In detail mode the arrows scroll the text by a tenth of its range, kept
                    // within 0 (bottom) and 1 (top).
                    wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition += 0.1f;
                    if (wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition > 1.0f)
                    {
                        wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
                    }
                }
                SetScroll();
            }
            else if (pushDown | pushPageDown)
            {
                if (this.selectMode == MODE.WORD_SELECT)
                {
                    int step = pushPageDown? PageStep : 1;
                    // Stops at the last row. Example: with 20 rows and the highlight at 10, Page
                    // Down gives min(23, 19) = 19.
                    select = Mathf.Min(wordListGroup.selected + step, wordListGroup.buttonList.Count - 1);
                    wordListGroup.SetSelect(select);
                }
                else if (this.selectMode == MODE.GROUP_SELECT)
                {
                    // Key navigation runs over groups 0 to 11; going past 11 keeps the last group.
                    int groupMax = 11;
                    selectedGroupIndex++;
                    if (selectedGroupIndex > groupMax) selectedGroupIndex = groupMax;
                    SetGroupSelector();
                    SetupWordList(selectedGroupIndex);
                    wordListGroup.SetNonSelect();
                }
                else if (this.selectMode == MODE.WORD_DETAIL)
                {
                    wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition -= 0.1f;
                    if (wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition < 0.0f)
                    {
                        wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.0f;
                    }
                }
                SetScroll();
            }
            // Enter, Esc and Space are checked after the arrow keys and each one returns, so at
            // most one of them is handled per frame, in that order.
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER) == true)
            {
                clickEnter();
                return;
            }
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC) == true)
            {
                clickEsc();
                return;
            }
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_SPACE) == true)
            {
                clickSpace();
                return;
            }
        }
    }

    /// <summary>
    /// Highlights the current group in the filter and stores the index that filterBGroup.SetSelect
    /// gives back in place of the requested one.
    /// </summary>
    void SetGroupSelector()
    {
        selectedGroupIndex = filterBGroup.SetSelect(selectedGroupIndex);
    }

    /// <summary>
    /// Rebuilds the visible rows for a group. next records whether the group changed before
    /// selectedGroupIndex is overwritten. Only then are select and the scroll reset, so rebuilding
    /// the same group keeps the highlight position.
    /// </summary>
    public void SetupWordList(int groupIndex)
    {
        bool next = false;
        if (selectedGroupIndex != groupIndex)
        {
            next = true;
        }
        selectedGroupIndex = groupIndex;
        
        // buttonList is cleared before the old children are destroyed. Destroy takes effect at the
        // end of the frame, so the old blocks may still sit under listupRoot this frame, but they
        // are no longer in the list.
        wordListGroup.buttonList.Clear();

        foreach (Transform child in listupRoot.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        List<KeywordData.KeywordSingle> keywordDataList = KeywordData.getKeywordData(groupIndex);
        this.selectedGroupIndex = groupIndex;

        for (int i = 0; i < keywordDataList.Count; ++i)
        {
            int state = userDataUtil.getKeywordState(keywordDataList[i].indexKey);
            if (state < 0) continue; //用語出てない

            // Skipped entries get no row, so after the first skip the row numbers are smaller than
            // the data indices. Each block therefore keeps i, the data index, together with the
            // group, and hands them back through doCallBack.
            GameObject block = Object.Instantiate(blockPrefab);

            block.GetComponent<KeywordBlock>().Setup(keywordDataList[i].showName, i, groupIndex, state, this.doCallBack);
            block.transform.SetParent(listupRoot.transform);
            wordListGroup.buttonList.Add(block);
        }

        //フィルタの表示用テキスト
        filterTextObject.GetComponent<Text>().text = KeywordData.groupTextList[this.selectedGroupIndex];

        if (next)
        {
            this.select = 0;
            SetScroll();
        }
    }

    /// <summary>
    /// Switches to detail mode, fills the name, reading and body from the keyword at that group and
    /// data index, and then passes its key to userDataUtil.readKeywordState. index must be the data
    /// index given to the block, not a row number.
    /// </summary>
    public void SetupDetail(int group, int index)
    {
        //状態を詳細に変更
        SetSelectGroup(MODE.WORD_DETAIL);

        KeywordData.KeywordSingle k = KeywordData.getKeywordDataOne(group, index);
        wordDetailName.GetComponent<Text>().text = k.showName;
        wordDetailNameRead.GetComponent<Text>().text = k.readName;
        wordDetailContent.GetComponent<Text>().text = k.contentText;

        userDataUtil.readKeywordState(k.indexKey);

    }

    /// <summary>
    /// The only place that changes selectMode. Each branch sets which panels and buttons show and
    /// the info bar text for that mode.
    /// </summary>
    public void SetSelectGroup(MODE mode)
    {
        this.selectMode = mode;
        if (mode == MODE.GROUP_SELECT)
        {
            filterBGroup.clickSelectFlag = false;

            wordListObject.SetActive(true);
            wordDetailObject.SetActive(false);

            buttonOkObject.SetActive(true);
            buttonFrontObject.SetActive(false);
            buttonBackObject.SetActive(false);

            filterBGroup.SetSelect(selectedGroupIndex);

            // Group select clears the row highlight and resets select to 0, so the next switch to
            // word select highlights the first row.
            select = 0;
            //フィルタの表示用テキスト
            filterTextObject.GetComponent<Text>().text = KeywordData.groupTextList[this.selectedGroupIndex];
            wordListGroup.SetNonSelect();

            inforbarObject.GetComponent<Inforbar>().SetInfoText(MessageDialog.KEYWORD_DIALOG_INFO_TEXT1);
        }
        else if (mode == MODE.WORD_SELECT)
        {
            // clickSelectFlag is set true only here; detail mode leaves it as it was.
            filterBGroup.clickSelectFlag = true;

            wordListObject.SetActive(true);
            wordDetailObject.SetActive(false);

            buttonOkObject.SetActive(true);
            buttonFrontObject.SetActive(true);
            buttonBackObject.SetActive(true);

            // Highlights the row in select, which is 0 after group select or a group change, and
            // otherwise keeps the last position.
            wordListGroup.SetSelect(select);

            //フィルタの表示用テキスト
            filterTextObject.GetComponent<Text>().text = KeywordData.groupTextList[this.selectedGroupIndex];

            inforbarObject.GetComponent<Inforbar>().SetInfoText(MessageDialog.KEYWORD_DIALOG_INFO_TEXT2);
        }
        else if (mode == MODE.WORD_DETAIL)
        {
            // Detail mode hides the word list and the OK button and clears the info bar; the
            // filter settings are left untouched.
            wordListObject.SetActive(false);
            wordDetailObject.SetActive(true);

            buttonOkObject.SetActive(false);
            buttonFrontObject.SetActive(true);
            buttonBackObject.SetActive(true);

            inforbarObject.GetComponent<Inforbar>().SetInfoText("");
        }
    }

    /// <summary>
    /// Plays the cancel sound and loads the Title scene.
    /// </summary>
    void clickToTitle()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
    }
    /// <summary>
    /// Plays the cancel sound and hides both this dialog and its parent object.
    /// </summary>
    void clickToGame()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
        gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the dialog: inside the scriptPlayer scene it hides the dialog and its parent, and
    /// elsewhere it goes to the Title scene.
    /// </summary>
    public void clickSpace()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer")
        {
            clickToGame();
        }
        else
        {
            clickToTitle();
        }
    }
    /// <summary>
    /// Backs out one level per press: detail returns to word select with the list rebuilt, word
    /// select returns to group select, and group select leaves the dialog.
    /// </summary>
    public void clickEsc()
    {
        if (this.selectMode == MODE.GROUP_SELECT)
        {
            // In scriptPlayer, the game menu is reset and only this object is hidden, with no
            // cancel sound; outside it, clickSpace plays the sound and loads the title.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer")
            {
                GameMenuMode.Instance.ResetMenu();
                gameObject.SetActive(false);
            }
            else
            {
                clickSpace();
            }
        }
        else if (this.selectMode == MODE.WORD_SELECT)
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
            SetSelectGroup(MODE.GROUP_SELECT);
        }
        else if (this.selectMode == MODE.WORD_DETAIL)
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
            // The list is rebuilt before it is shown again, so each block is set up from the
            // keyword states read now, after readKeywordState ran for the term just viewed.
            SetupWordList(selectedGroupIndex);
            SetSelectGroup(MODE.WORD_SELECT);
        }

    }

    /// <summary>
    /// Plays the click sound and then advances one level: group select moves to word select, and
    /// word select opens the highlighted term.
    /// </summary>
    public void clickEnter()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
        if (this.selectMode == MODE.GROUP_SELECT)
        {
            doCallBack(0, selectedGroupIndex, false);
        }
        else if (this.selectMode == MODE.WORD_SELECT && wordListGroup.GetSelected() >= 0)
        {
            // An empty group has no selected row and opens nothing. Takes the data index stored on
            // the block, not the row number, because locked terms are left out of the list.
            int index = wordListGroup.GetSelectedObj().GetComponent<KeywordBlock>().GetIndex();
            SetupDetail(selectedGroupIndex, index);
        }
        // Runs in every mode, so the detail text always opens scrolled to the top.
        wordDetailScroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;

    }
    public void clickFront()
    {
    }
    public void clickBack()
    {

    }


}
