/*
 * Hosts the option screen with a main page and a sound page. It flips between them on request,
 * maps Esc and Backspace to back and reset, and on leaving saves the settings before returning to
 * the script player or loading the Title scene. Which page a reset targets comes each frame from
 * the main option's last selected item, not only from which page is visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionDialog : MonoBehaviour
{
    int openedPage;     // 現在開かれているページ
    int type = 0;
    int select;

    public GameObject mainOption;
    public GameObject soundOption;
    public GameObject buttonOk;
    public GameObject buttonDefault;
    public GameObject buttonChange;
    public GameObject infobarObj;

    /// <summary>
    /// Static, so a request from any caller is picked up by the next Update of an OptionDialog,
    /// which clears it and flips the page.
    /// </summary>
    public static bool changePage = false;

    MainOption main;

    // Use this for initialization
    void Start() {
        main = mainOption.GetComponent<MainOption>();
    }

    // Update is called once per frame
    void Update()
    {
        if (changePage) {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
            changePage = false;
            SetPage();
        }

        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER)) {
            if (openedPage == 0) {
            }
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC)) {
            clickEsc();     // 「戻る」を押す
        }
        else if (Input.GetKeyDown(KeyCode.Backspace)) {
            clickDefault();     // 「初期化」を押す
        }

        // Recomputed every frame, replacing what SetPage stored; for example, a last selection of
        // 6 gives page 1, and 9 or more gives page 2.
        int last_select = main.GetLastSelect();
        if (last_select >= 9) {
            openedPage = 2;
        }
        else if (last_select >= 5) {
            openedPage = 1;
        }
        else {
            openedPage = 0;
        }
    }

    /// <summary>
    /// Toggles by whichever of the two pages is active, so calling it twice returns to the starting
    /// page.
    /// </summary>
    public void SetPage() {
        if (mainOption.activeSelf) {
            mainOption.SetActive(false);
            soundOption.SetActive(true);
            openedPage = 1;
        }
        else {
            mainOption.SetActive(true);
            soundOption.SetActive(false);
            openedPage = 0;
        }
    }

    // OKボタンを押す
    public void clickOk() {
        changePage = true;
    }

    // 「クライアント環境の初期化」を押す
    public void clickDefault() {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
        string message = "";

        System.Action cb = delegate () { };

        if (openedPage == 0) {
            message = MessageDialog.OPTION_TEXT_DEFAULT_MESSAGE;
            cb = delegate () { 
                mainOption.GetComponent<MainOption>().RestoreTextDefault();
            };
        }
        else if (openedPage == 1) {
            // The sound reset clears both the main option's sound values and the sound page's own
            // controls.
            message = MessageDialog.OPTION_SOUND_DEFAULT_MESSAGE;
            cb = delegate () {
                mainOption.GetComponent<MainOption>().RestoreSoundDefault();
                soundOption.GetComponent<SoundOption>().SetDefault();
            };
        }
        else if (openedPage == 2) {
            message = MessageDialog.OPTION_CONTROL_DEFAULT_MESSAGE;
            cb = delegate () {
                mainOption.GetComponent<MainOption>().RestoreControllerDefault();
            };
        }

        // The reset runs only if Yes is chosen; null is passed for No.
        MessageDialog.Instance.OpenYesNoDialog(message, cb, null);
    }

    // 「タイトルへ戻る」ボタンをクリック
    public void clickToTitle() {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
        EndAndSave();
        SceneManager.LoadScene("Title");
    }

    private void EndAndSave() {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
        // type picks which page saves: 0 for the main option, 1 for the sound page.
        if (type == 0) mainOption.GetComponent<MainOption>().EndAndSave();
        if (type == 1) soundOption.GetComponent<SoundOption>().EndAndSave();
    }

    public void clickToGame() {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
        EndAndSave();
        select = type;
        gameObject.SetActive(false);
        // The parent is hidden too, so the whole option overlay closes in the game scene.
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    public void clickSpace() {
        if(MessageDialog.Instance.isOpened()) {
            return;
        }

        // In the scriptPlayer scene, leaving goes back to the game; in any other scene it loads
        // Title.
        if (SceneManager.GetActiveScene().name == "scriptPlayer") {
            clickToGame();
        }
        else {
            clickToTitle();
        }
    }
    public void clickEsc() {
        if (MessageDialog.Instance.isOpened()) {
            return;
        }

        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
        // From the sound page, Esc saves it and SetPage returns to the main page; from the main
        // page, it saves and leaves the screen.
        if (soundOption.activeSelf) {
            soundOption.SetActive(false);
            soundOption.GetComponent<SoundOption>().EndAndSave();
            SetPage();
        }
        else {
            mainOption.GetComponent<MainOption>().EndAndSave();
            if (SceneManager.GetActiveScene().name == "scriptPlayer") {
                GameMenuMode.Instance.ResetMenu();
                gameObject.SetActive(false);
            }
            else {
                clickSpace();
            }
            return;
        }
        select = openedPage;

    }


}
