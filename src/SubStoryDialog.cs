/*
 * Runs a two-entry selection screen for extra scenario scripts. Start reads one unlock flag per
 * entry, sets up both node widgets, and wires the button group's hover and click callbacks to
 * SetSelect and playScript. The selected field is shared by keyboard handling in Update, the click
 * handlers and SetSelect, with -1 meaning nothing is chosen. Choosing an unlocked entry stores a
 * script path in userDataUtil and loads the scriptPlayer scene asynchronously, blocking input
 * until the load callback restores it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class subStoryDialog : MonoBehaviour
{
    public List<GameObject> nodeList = new List<GameObject>();
    public GameObject nodeGroup = null;
    public GameObject thumnailObj = null;
    public GameObject titleObj = null;

    /// <summary>
    /// Unlock state per entry, indexed like nodeList; it is filled in Start and read by SetSelect
    /// and playScript, so neither should run before Start.
    /// </summary>
    private List<bool> openFlagList = new List<bool>();

    /// <summary>
    /// Current entry index, or -1 when none is highlighted; Update steps it, and clickEnter and
    /// clickEsc branch on it.
    /// </summary>
    private int selected = -1;
    // Use this for initialization

    void Start()
    {
        openFlagList.Clear();
        openFlagList.Add(userDataUtil.checkEndingAlbumFlag("SSF_END_14"));
        openFlagList.Add(userDataUtil.checkEndingAlbumFlag("SSF_END_45"));
        // Both nodes are set up with type 1, so unlocked entries show the nodeType2 visuals in
        // scriptSelectNode.
        nodeList[0].GetComponent<scriptSelectNode>().Setup(1, openFlagList[0]);
        nodeList[1].GetComponent<scriptSelectNode>().Setup(1, openFlagList[1]);
        nodeGroup.GetComponent<ButtonGroup>().SetMouseOnCallBack(SetSelect);
        nodeGroup.GetComponent<ButtonGroup>().SetClickCallBack(playScript);
        // Starts with nothing highlighted and no thumbnail or title shown.
        SetSelect(-1);
    }

    /// <summary>
    /// Highlights an entry and fills in the thumbnail and title; a locked entry is sent to the
    /// reset branch instead of being shown.
    /// </summary>
    void SetSelect(int index)
    {
        selected = index;

        thumnailObj.SetActive(true);
        if (index == 0)
        {
            if (!openFlagList[0])
            {
                // Rewriting index routes a locked entry into the reset block below; selected was
                // already assigned above and is cleared there.
                index = -1;
            }
            else
            {
                thumnailObj.GetComponent<UnityEngine.UI.Image>().sprite = assetLoader.getSprite("EV_Another_1");
                titleObj.GetComponent<UnityEngine.UI.Text>().text = "友あり遠方にて出逢う";
                nodeList[0].GetComponent<scriptSelectNode>().SetSelect(true);
                nodeList[1].GetComponent<scriptSelectNode>().SetSelect(false);
                nodeGroup.GetComponent<ButtonGroup>().SetSelect(selected);
            }
        } else if (index == 1)
        {
            if (!openFlagList[1])
            {
                index = -1;
            }
            else
            {
                thumnailObj.GetComponent<UnityEngine.UI.Image>().sprite = assetLoader.getSprite("EV_Another_2");
                titleObj.GetComponent<UnityEngine.UI.Text>().text = "《剣》の巻";
                nodeList[0].GetComponent<scriptSelectNode>().SetSelect(false);
                nodeList[1].GetComponent<scriptSelectNode>().SetSelect(true);
                nodeGroup.GetComponent<ButtonGroup>().SetSelect(selected);
            }
        }

        // Reached for -1 and for locked entries; the click sound plays only when an entry actually
        // ends up highlighted.
        if (index == -1)
        {
            thumnailObj.SetActive(false);
            titleObj.GetComponent<UnityEngine.UI.Text>().text = "";
            nodeGroup.GetComponent<ButtonGroup>().SetNonSelect();
            nodeList[0].GetComponent<scriptSelectNode>().SetSelect(false);
            nodeList[1].GetComponent<scriptSelectNode>().SetSelect(false);
            selected = -1;
        }
        else
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
    }

    void Update()
    {
        if (inputEvent.stopUpdate) // ローディング中の入力を停止
            return;

        // Left and right wrap over the two entries: from -1, left gives -2 and wraps to 1, while
        // right gives 0; from 1, right gives 2 and wraps to 0.
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT))
        {
            selected--;
            if (selected < 0)
                selected = 1;
            SetSelect(selected);
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT))
        {
            selected++;
            if (selected >= 2)
                selected = 0;
            SetSelect(selected);
        }
        // This is a separate if, so a left or right press and Enter in the same frame both take
        // effect.
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
        {
            clickEnter();
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC))
        {
            clickEsc();
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_SPACE))
        {
            clickSpace();
        }
    }

    /// <summary>
    /// Builds the per-language script path and starts loading; for a locked index, only the click
    /// sound plays.
    /// </summary>
    private void playScript(int index)
    {
        string localized = scriptPathConverter.GetLocalizedPath();

        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
        if (index == 0 && openFlagList[0])
        {
            userDataUtil.start_script_name = "SCRIPT/" + localized + "g_etc/g_omake_1.as";
            LoadScriptPlayerAsync();
        }
        else if (index == 1 && openFlagList[1])
        {
            userDataUtil.start_script_name = "SCRIPT/" + localized + "g_etc/g_omake_2.as";
            LoadScriptPlayerAsync();
        }
    }

    private void LoadScriptPlayerAsync()
    {
        // Update returns early while this is set, so no key can start a second load or change
        // scenes during the async load.
        inputEvent.stopUpdate = true;   // ローディング中の入力を停止

        // ローディング画面のアクティベート
        OnLoadingUI.Instance.Activate();

        // CPU Boostの有効化
        NS_CpuBoost.Instance.ActivateFastLoad();

        // Subscribed before the load starts so the callback is in place when the scriptPlayer
        // scene arrives.
        SceneManager.sceneLoaded += OnSceneScriptPlayerLoaded;
        SceneManager.LoadSceneAsync("scriptPlayer");
        Debug.Log("Spec_Per 外伝再生遷移開始：" + string.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
    }

    void OnSceneScriptPlayerLoaded(Scene scene, LoadSceneMode mode)
    {
        // ローディング画面の非アクティベート
        inputEvent.stopUpdate = false;  // 入力の再開
        OnLoadingUI.Instance.Deactivate();

        // CPU Boostの停止
        NS_CpuBoost.Instance.RestoreToNormal();

        // Unsubscribing makes this handler run for this one load only, not for later scene loads.
        SceneManager.sceneLoaded -= OnSceneScriptPlayerLoaded;
        Debug.Log("Spec_Per 外伝再生遷移終了：" + string.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
    }

    /// <summary>
    /// The first Enter with nothing highlighted adopts the button group's current index and
    /// highlights it; a second Enter plays that entry.
    /// </summary>
    public void clickEnter()
    {
        if (selected < 0)
        {
            selected = nodeGroup.GetComponent<ButtonGroup>().selected;
            SetSelect(selected);
        }
        else
        {
            playScript(selected);
        }
    }


    /// <summary>
    /// Escape clears an active highlight; with nothing highlighted it leaves for the Title scene.
    /// The cancel sound plays in both cases.
    /// </summary>
    public void clickEsc()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
        if (selected < 0)
        {
            clickSpace();
            return;
        }
        SetSelect(-1);
    }

    public void clickSpace()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
    }
}
