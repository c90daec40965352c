/*
 * Drives a panel of up to seven unlock options, gated by how many endings edlistDialog reports as
 * seen. OnEnable shows that many buttons, marks those whose saved flag is already set, and hooks
 * click and hover callbacks on the ButtonGroup. A click either flips a flag or asks through
 * MessageDialog before setting one, and hovering writes a hint for that option to the info bar.
 * Input to the ButtonGroup is paused by clearing its updateFlag on each click or dialog. Update
 * then runs a 0.2 second timer once no dialog is open, and sets updateFlag again when the timer
 * runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpenhideOption : MonoBehaviour {
    public GameObject buttonGroup;
    public List<GameObject> buttonCheckerList;
    public GameObject infobarObj;

    /// <summary>
    /// Seconds left before the ButtonGroup may take input again; zero or less means the wait is
    /// over.
    /// </summary>
    private float enableWait = 0.2f;  // 有効化待ち時間
    /// <summary>
    /// Last hovered button index, so the info text is only rewritten when the hover moves to
    /// another button; -1 means none yet, so the first hover after OnEnable always writes.
    /// </summary>
    private int lastIndex = -1;


    void OnEnable() {

        //---------------------------
        // ボタンのフラグ読み込み
        //---------------------------

        enableWait = 0.2f;
        buttonGroup.GetComponent<ButtonGroup>().updateFlag = false;
        lastIndex = -1;

        // The count is capped at seven because only seven saved flags are mapped below. For
        // example, nine seen endings still show only buttons 0 to 6, while three show buttons 0, 1
        // and 2 and hide the rest.
        int ended_count = edlistDialog.OpenedEndCount();
        if(ended_count > 7) {
            ended_count = 7;
        }

        //バグ回避の為に有効化
        for(int i = 0; i < buttonGroup.GetComponent<ButtonGroup>().buttonList.Count; i++) {
            if(i < ended_count) {
                buttonGroup.GetComponent<ButtonGroup>().buttonList[i].SetActive(true);
                // Each index from 0 to 6 pairs with one saved flag, and its checker is marked when
                // that flag is already set.
                if(i == 0 && userDataUtil.optionSaveData.enableGuide) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
                if(i == 1 && userDataUtil.optionSaveData.readedAll) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
                if(i == 2 && userDataUtil.optionSaveData.openChara) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
                if(i == 3 && userDataUtil.optionSaveData.openSound) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
                if(i == 4 && userDataUtil.optionSaveData.openKeyword) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
                if(i == 5 && userDataUtil.optionSaveData.openCG) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
                if(i == 6 && userDataUtil.optionSaveData.openEnd) { buttonCheckerList[i].GetComponent<OptionDotPart>().SetSelect(true); }
            }
            else {
                buttonGroup.GetComponent<ButtonGroup>().buttonList[i].SetActive(false);
            }
        }


        //---------------------------
        // ボタンコースル
        //---------------------------


        //--------------
        // クリックイベント
        //--------------
        buttonGroup.GetComponent<ButtonGroup>().SetClickCallBack(
            (clicked) => { clickButton(clicked); }
        );


        //--------------
        // 持ち上げイベント
        //--------------
        buttonGroup.GetComponent<ButtonGroup>().SetMouseOnCallBack(
            (on) => { onButton(on); }
        );





        // With no ending seen, a warning is shown and the panel deactivates itself when it is
        // confirmed. Zeroing the wait while updateFlag stays false keeps Update from counting down
        // while the dialog is open, so the buttons stay paused until then.
        if(ended_count <= 0) {
            MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_NONE, () =>
            {
                gameObject.SetActive(false);
                return;
            });
            buttonGroup.GetComponent<ButtonGroup>().updateFlag = false;
            enableWait = 0.0f;
        }
    }

    void onButton(int index) {
        // Hover is ignored while a dialog is up, so the info bar keeps its text.
        if (MessageDialog.Instance.isOpened()) {
            return;
        }

        if(lastIndex == index) {
            return;
        }
        else {
            lastIndex = index;
        }

        // Indices 0 to 6 map to the LV1 to LV7 hint texts; any other index is remembered but
        // leaves the text unchanged.
        if(index == 0) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV1);
        }

        if (index == 1) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV2);
        }

        if (index == 2) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV3);
        }
        if (index == 3) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV4);
        }
        if (index == 4) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV5);
        }
        if (index == 5) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV6);
        }
        if (index == 6) {
            infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.HIDEOPEN_INFO_MESSAGE_LV7);
        }
    }

    void Update() {
        // Restarts the wait once the buttons are paused and no dialog is open. After a dialog
        // closes or a click clears updateFlag, the buttons stay locked for 0.2 seconds, which is
        // about 12 frames at 60 frames per second.
        if (!MessageDialog.Instance.isOpened() && enableWait <= 0.0f && !buttonGroup.GetComponent<ButtonGroup>().updateFlag) {
            enableWait = 0.2f;
        }
        if (enableWait > 0.0f) {
            enableWait -= Time.deltaTime;
            // Only crossing below zero hands input back to the ButtonGroup.
            if (enableWait < 0.0f) {
                buttonGroup.GetComponent<ButtonGroup>().updateFlag = true;
            }
        }
    }
    /// <summary>
    /// True once the wait has run out, that is when the buttons are outside their 0.2 second
    /// lockout.
    /// </summary>
    public bool isEnableClose() {
        return enableWait <= 0.0f;
    }
    /// <summary>
    /// Passed as the dismiss callback of the dialogs below, so closing one restarts the lockout
    /// just as a confirmed choice does.
    /// </summary>
    void enableUpdate() {
        enableWait = 0.2f;
    }
    


    void clickButton(int index) {

        if (MessageDialog.Instance.isOpened()) {
            return;
        }

        // Pauses the ButtonGroup at once. Update lifts the pause 0.2 seconds after no dialog is
        // open, so for index 0, which opens none, the buttons return about 0.2 seconds after the
        // click.
        buttonGroup.GetComponent<ButtonGroup>().updateFlag = false;

        // Only the first option toggles freely and without a dialog; the others can only be turned
        // on.
        if (index == 0) {
            userDataUtil.optionSaveData.enableGuide = !userDataUtil.optionSaveData.enableGuide;
            buttonCheckerList[0].GetComponent<OptionDotPart>().SetSelect(userDataUtil.optionSaveData.enableGuide);
        }
        if (index == 1) {
            // A flag that is already set only gets an OK notice. Otherwise a Yes/No dialog asks
            // first: Yes sets the flag and marks its checker, while No just restarts the lockout.
            if (userDataUtil.optionSaveData.readedAll == true) {
                MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_OPENED, enableUpdate);
            } else {
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV2, () => {
                    enableWait = 0.2f;
                    userDataUtil.optionSaveData.readedAll = true;
                    buttonCheckerList[1].GetComponent<OptionDotPart>().SetSelect(true);
                }, enableUpdate);
            }
        }
        if (index == 2) {
            if (userDataUtil.optionSaveData.openChara == true) {
                MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_OPENED, enableUpdate);
            }
            else {
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV3, () => {
                    enableWait = 0.2f;
                    userDataUtil.optionSaveData.openChara = true;
                    buttonCheckerList[2].GetComponent<OptionDotPart>().SetSelect(true);
                }, enableUpdate);
            }
        }
        if (index == 3) {
            if (userDataUtil.optionSaveData.openSound == true) {
                MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_OPENED, enableUpdate);
            }
            else {
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV4, () => {
                    enableWait = 0.2f;
                    userDataUtil.optionSaveData.openSound = true;
                    buttonCheckerList[3].GetComponent<OptionDotPart>().SetSelect(true);
                }, enableUpdate);
            }
        }
        if (index == 4) {
            if (userDataUtil.optionSaveData.openKeyword == true) {
                MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_OPENED, enableUpdate);
            }
            else {
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV5, () => {
                    enableWait = 0.2f;
                    userDataUtil.optionSaveData.openKeyword = true;
                    // This option also adds every keyword and saves system data at once, unlike
                    // the others, which only set their flag.
                    userDataUtil.addAllKeyword();
                    userDataUtil.saveSystemData();
                    buttonCheckerList[4].GetComponent<OptionDotPart>().SetSelect(true);
                }, enableUpdate);
            }
        }
        if (index == 5) {
            if (userDataUtil.optionSaveData.openCG == true) {
                MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_OPENED, enableUpdate);
            }
            else {
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV6, () => {
                    enableWait = 0.2f;
                    userDataUtil.optionSaveData.openCG = true;
                    buttonCheckerList[5].GetComponent<OptionDotPart>().SetSelect(true);
                }, enableUpdate);
            }
        }
        if (index == 6) {
            if (userDataUtil.optionSaveData.openEnd == true) {
                MessageDialog.Instance.OpenOkDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_OPENED, enableUpdate);
            }
            else {
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.HIDEOPEN_WARNING_MESSAGE_LV7, () => {
                    enableWait = 0.2f;
                    userDataUtil.optionSaveData.openEnd = true;
                    buttonCheckerList[6].GetComponent<OptionDotPart>().SetSelect(true);
                }, enableUpdate);
            }
        }
    }
}
