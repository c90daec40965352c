using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲーム中メニュー。メニューキーで開き、シーンにあるサブ画面（セーブ、ロード、オプション、分岐図、用語辞典、
/// バックログ）を開く。開いている間はscriptPlayer.pauseで再生を止め、メッセージ送りも止める。ResetMenuでゲームに戻る。
/// バックログはログキーでも開き、ESCかログキーで閉じる。
/// </summary>
public class GameMenuMode : SingletonMonoBehaviour<GameMenuMode>
{
    public scriptPlayer player;
    //メニューのボタン（ButtonGroup：セーブ、ロード、オプション、分岐図、用語辞典、バックログの順）
    public GameObject menuRoot;
    //サブ画面の親（サブ画面が「ゲームに戻る」で閉じると一緒に非表示になる）
    public GameObject subScreenRoot;
    public savedataUIDialog saveDialog;
    public savedataUIDialog loadDialog;
    public GameObject optionDialog;
    public GameObject flowMap;
    public GameObject keywordDialog;

    private bool isOpen;
    private System.Action[] items;

    void Start()
    {
        menuRoot.SetActive(false);
        subScreenRoot.SetActive(false);
        items = new System.Action[] { OpenSave, OpenLoad, OpenOption, OpenFlowMap, OpenKeyword, OpenLog };
        menuRoot.GetComponent<ButtonGroup>().SetClickCallBack((int index) => items[index]());
        saveDialog.SetCallBackSave((int index) =>
        {
            player.SaveDisplay();
            userDataUtil.save(player.GetStep(), index, saveDialog.GetGroupIndex());
        });
        loadDialog.SetCallBackLoad((int index) =>
        {
            userDataUtil.LoadSaveDataIndex = index;
            SceneManager.LoadScene("scriptPlayer");
        });
    }

    void Update()
    {
        if (!isOpen)
        {
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_MENU) && inputEvent.Instance.canOpenMenu)
            {
                OpenMenu();
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LOG))
            {
                OpenLog();
            }
            return;
        }
        if ((menuRoot.activeSelf || messageLog.Instance.isOn()) && inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC)
            || messageLog.Instance.isOn() && inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LOG))
        {
            ResetMenu();
            return;
        }
        if (menuRoot.activeSelf)
        {
            ButtonGroup group = menuRoot.GetComponent<ButtonGroup>();
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
            {
                group.SetSelect(group.selected - 1);
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
            {
                group.SetSelect(group.selected + 1);
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
            {
                items[group.selected]();
            }
            return;
        }
        // サブ画面が自分で閉じて親ごと非表示になったらゲームに戻る
        if (!menuRoot.activeSelf && !subScreenRoot.activeSelf && !messageLog.Instance.isOn())
        {
            ResetMenu();
        }
    }

    public void OpenMenu()
    {
        isOpen = true;
        scriptPlayer.pause = true;
        inputEvent.Instance.waitMessageNext = true;
        menuRoot.SetActive(true);
    }

    void OpenSubScreen(GameObject screen)
    {
        OpenMenu();
        menuRoot.SetActive(false);
        subScreenRoot.SetActive(true);
        screen.SetActive(true);
    }

    public void OpenSave() { OpenSubScreen(saveDialog.gameObject); }
    public void OpenLoad() { OpenSubScreen(loadDialog.gameObject); }
    public void OpenOption() { OpenSubScreen(optionDialog); }
    public void OpenFlowMap() { OpenSubScreen(flowMap); }
    public void OpenKeyword() { OpenSubScreen(keywordDialog); }

    public void OpenLog()
    {
        OpenMenu();
        menuRoot.SetActive(false);
        messageLog.Instance.SwitchOnOff();
    }

    //サブ画面とメニューを閉じてゲームに戻る
    public void ResetMenu()
    {
        foreach (Transform screen in subScreenRoot.transform)
        {
            screen.gameObject.SetActive(false);
        }
        subScreenRoot.SetActive(false);
        menuRoot.SetActive(false);
        if (messageLog.Instance.isOn())
        {
            messageLog.Instance.SwitchOnOff();
        }
        isOpen = false;
        scriptPlayer.pause = false;
        inputEvent.Instance.waitMessageNext = false;
    }
}
