/*
 * Sets up the options scene on start. It lets input update again, runs boot initialization, starts
 * the title BGM, and shows the one panel chosen by userDataUtil.optionModeSelect while hiding the
 * rest. The load and save-organizing panels get their callbacks here. A load sets the values for
 * the scriptPlayer scene and switches scenes asynchronously behind a loading screen that a
 * sceneLoaded handler removes. The organizing callbacks open the savedataSeri menu or swap two
 * entries, then re-run Init on the dialog so it redraws the same group.
 */
using UnityEngine;

public class OptionMode : MonoBehaviour
{
    public GameObject flowMap;
    public GameObject optionDailog;
    public GameObject loadDialog;
    public GameObject seriDialog;
    public GameObject seriSub;
    public GameObject keywordDialog;
    public GameObject substoryDialog;
    public GameObject endingDialog;


    void Start()
    {
        inputEvent.stopUpdate = false;
        boot.BootInit();

        {
            string titleBGMName = userDataUtil.GetTitleBGMName();
            SoundManager.Instance.PlayBGM(SoundManager.CHANNEL_NUM.CH_0, titleBGMName,true);
        }

        // The checks are separate ifs, but optionModeSelect does not change during Start, so at
        // most one branch runs. A value matching none of them, such as NONE, leaves every panel as
        // the scene set it.
        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.FLOWMAP)
        {
            flowMap.SetActive(true);
            optionDailog.SetActive(false);
            loadDialog.SetActive(false);
            seriDialog.SetActive(false);
            seriSub.SetActive(false);
            keywordDialog.SetActive(false);
            substoryDialog.SetActive(false);
            endingDialog.SetActive(false);

        }

        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.OPTIONDIALOG)
        {
            flowMap.SetActive(false);
            optionDailog.SetActive(true);
            loadDialog.SetActive(false);
            seriDialog.SetActive(false);
            seriSub.SetActive(false);
            keywordDialog.SetActive(false);
            substoryDialog.SetActive(false);
            endingDialog.SetActive(false);

        }
        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.LOADDIALOG)
        {
            flowMap.SetActive(false);
            optionDailog.SetActive(false);
            loadDialog.SetActive(true);
            seriDialog.SetActive(false);
            seriSub.SetActive(false);
            keywordDialog.SetActive(false);
            substoryDialog.SetActive(false);
            endingDialog.SetActive(false);

            // The load callback receives the chosen save slot index and passes it on to LoadGame.
            loadDialog.GetComponent<savedataUIDialog>().SetCallBackLoad((index) =>
           {
               LoadGame(index);
           });
        }
        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.SERIDIALOG)
        {
            flowMap.SetActive(false);
            optionDailog.SetActive(false);
            loadDialog.SetActive(false);
            // The organizing mode is the only one that shows two objects, seriDialog and seriSub,
            // together.
            seriDialog.SetActive(true);
            seriSub.SetActive(true);
            keywordDialog.SetActive(false);
            substoryDialog.SetActive(false);
            endingDialog.SetActive(false);

            seriDialog.GetComponent<savedataUIDialog>().SetCallBackSeiri((index, group, self) =>
            {
                SeriSavedata(index, group, self);
            });
            seriDialog.GetComponent<savedataUIDialog>().SetCallBackChangeOrder((index, group, self) =>
            {
                SeriChangeSavedataOrder(index, group, self);
            });

        }
        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.KEYWORDDIALOG)
        {
            flowMap.SetActive(false);
            optionDailog.SetActive(false);
            loadDialog.SetActive(false);
            seriDialog.SetActive(false);
            seriSub.SetActive(false);
            keywordDialog.SetActive(true);
            substoryDialog.SetActive(false);
            endingDialog.SetActive(false);

        }

        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.SUBSTORY)
        {
            flowMap.SetActive(false);
            optionDailog.SetActive(false);
            loadDialog.SetActive(false);
            seriDialog.SetActive(false);
            seriSub.SetActive(false);
            keywordDialog.SetActive(false);
            substoryDialog.SetActive(true);
            endingDialog.SetActive(false);

        }
        if (userDataUtil.optionModeSelect == userDataUtil.OPTION_MODE.ENDING)
        {
            // The ending view also plays system voice 60 before its panel is shown.
            SystemSoundPlayer.playSystemVoice(60);

            flowMap.SetActive(false);
            optionDailog.SetActive(false);
            loadDialog.SetActive(false);
            seriDialog.SetActive(false);
            seriSub.SetActive(false);
            keywordDialog.SetActive(false);
            substoryDialog.SetActive(false);
            endingDialog.SetActive(true);


        }

    }

    private void LoadGame(int index)
    {
        string appPath = scriptPathConverter.GetLocalizedPath();
        // Points the start script at the localized main script. It then clears optionModeSelect to
        // NONE, which no branch in Start matches, and stores the save slot to load.
        userDataUtil.start_script_name = "SCRIPT/" + appPath + "main_sce.AS";

        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.NONE;
        userDataUtil.LoadSaveDataIndex = index;

        // The loading screen and CPU boost are switched on before the load starts and switched off
        // again in OnSceneScriptPlayerLoaded.
        OnLoadingUI.Instance.Activate();
        NS_CpuBoost.Instance.ActivateFastLoad();

        // シーンロード完了時に OnLoadingUI を Deactivate するハンドラを追加
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneScriptPlayerLoaded;
        // The handler is subscribed before LoadSceneAsync starts, so the sceneLoaded event for
        // scriptPlayer cannot be missed.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scriptPlayer");

    }

    /// <summary>
    /// scriptPlayer シーンのロード完了時に呼ばれるハンドラ。
    /// OnLoadingUI を非表示にしてシーン切り替えを完了する。
    /// </summary>
    private void OnSceneScriptPlayerLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // Because the handler removes itself at the end, it undoes the loading state for this one
        // scene load only, not for later loads.
        inputEvent.stopUpdate = false;
        OnLoadingUI.Instance.Deactivate();
        NS_CpuBoost.Instance.RestoreToNormal();   // CPU ブーストを解除（通常周波数に戻す）
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneScriptPlayerLoaded; // 登録解除
    }

    /// <summary>
    /// Opens the organizing menu for the entry at index in group, placed relative to the clicked
    /// element's screen position.
    /// </summary>
    private void SeriSavedata(int index, int group, GameObject self)
    {
        Vector3 pos = self.transform.position;
        // A null camera converts as for a screen-space overlay canvas. The menu goes 550 pixels
        // below the element, so an element at screen y 900 puts the menu at y 350.
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(null, pos);

        savedataSeri.Instance.setMenuPosY(screenPos.y - 550.0f);

        savedataSeri.Instance.OpenMenu(index, group,
            //復帰用コールバック
            () =>
            {
                // The return callback stores group as the selected group before Init, so the
                // dialog redraws the group being edited.
                userDataUtil.optionSaveData.selectedGroup = group;
                seriDialog.GetComponent<savedataUIDialog>().Init();
            });
    }

    private void SeriChangeSavedataOrder(int index, int group, GameObject self)
    {
        // Swaps the entry at index in group and clears changeMode after this one exchange. It then
        // reselects the same group and re-runs Init to redraw it.
        savedataSeri.Instance.ExchangeOrder(index, group);
        savedataSeri.Instance.changeMode = false;
        //現在のグループを再登録
        userDataUtil.optionSaveData.selectedGroup = group;
        seriDialog.GetComponent<savedataUIDialog>().Init();
    }

}
