/*
 * Runs the sound option screen, whose code handles two rows: character voices (optionList[0]) and
 * a system voice checker (optionList[1]). OnEnable copies the saved CharaVoice and SystemVoiceType
 * into private fields through ShowSaveData. After that, edits go straight into
 * userDataUtil.optionSaveData, and Update copies each character button's on/off state there every
 * frame. EndAndSave persists the edited data, while EndWithOutSave writes the copied values back.
 * Changing rows plays a cursor sound and a voice cue, updates the info bar and dims one of block1
 * or block2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundOption : MonoBehaviour
{
    public List<GameObject> optionList = new List<GameObject>();
    public List<GameObject> charaButtonList = new List<GameObject>();
    public GameObject block1;
    public GameObject block2;
    public GameObject infobarObj;

    /// <summary>
    /// Currently selected row. SetSelect keeps it within 0..optionList.Count-1.
    /// </summary>
    private int lastSelect = 0;
    /// <summary>
    /// Value that choice 8 cycles through in SetSystemVoiceCb. It is reloaded from save data on
    /// enable.
    /// </summary>
    private int systemVoiceSelectTemp = 9;
    

    private void OnEnable()
    {
        // lastSelect is reset before SetSelect(0), so SetSelect sees no change and plays no cursor
        // sound or voice when the screen opens.
        lastSelect = 0;
        ShowSaveData();
        SetSelect(lastSelect);
        optionList[0].GetComponent<OptionSelectChara>().setSelect(0);
        systemVoiceSelectTemp = userDataUtil.optionSaveData.SystemVoiceType;
        // Clicks on the system voice checker arrive in SetSystemVoiceCb.
        optionList[1].GetComponent<OptionSelectBase>().SetClickCb(SetSystemVoiceCb);
        optionList[1].GetComponent<OptionSelectChecker>().SetStatus();
    }

    /// <summary>
    /// システムボイス変更
    /// </summary>
    private void SetSystemVoiceCb(int index)
    {
        optionList[1].GetComponent<OptionSelectChecker>().selected = index;
        // Choice 9 stores -1, and ShowSaveData maps any negative value back to choice 9.
        if (index == 9) {
            userDataUtil.optionSaveData.SystemVoiceType = -1;
        }
        else if (index == 8) {
            // Repeated clicks on choice 8 step through 8..charaSoundName.Length-1, restarting at 8
            // from any other value. With a length of 11: 8 becomes 9, 9 becomes 10, and 10 or -1
            // becomes 8.
            if (systemVoiceSelectTemp > 7 && systemVoiceSelectTemp < GameUnique.charaSoundName.Length - 1) {
                systemVoiceSelectTemp += 1;
            }
            else {
                systemVoiceSelectTemp = 8;
            }
            userDataUtil.optionSaveData.SystemVoiceType = systemVoiceSelectTemp;
        }
        else {
            userDataUtil.optionSaveData.SystemVoiceType = index;
        }
        SystemVoiceType = userDataUtil.optionSaveData.SystemVoiceType; 
        SystemSoundPlayer.playSystemVoice(34);
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        // While input is stopped globally the whole frame is skipped, including the copy of button
        // states into save data.
        if (inputEvent.stopUpdate) return;

        //選択処理
        int newSelect = -1;
        // Among rows other than the current one whose isEnable() is true, the highest index wins.
        for (int i = 0; i < optionList.Count; i++)
        {
            if (CheckSelect(i) && lastSelect != i)
            {
                newSelect = i;
            }
        }
        if (newSelect >= 0)
        {
            SetSelect(newSelect);
        }

        //キー操作
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
        {
            // Up on the system voice row calls SetOption(0) on the checker while it holds 9. Only
            // from another choice does up leave the row.
            if (lastSelect == 1 && optionList[1].GetComponent<OptionSelectChecker>().selected == 9) {
                optionList[1].GetComponent<OptionSelectChecker>().SetOption(0);
            }
            else {
                SetSelect(lastSelect - 1);
            }
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
        {
            // Down on that row calls SetOption(9) until the checker holds 9, then moves on.
            // SetSelect clamps this at the last row.
            if (lastSelect == 1 && optionList[1].GetComponent<OptionSelectChecker>().selected != 9) {
                optionList[1].GetComponent<OptionSelectChecker>().SetOption(9);
            }
            else {
                SetSelect(lastSelect + 1);
            }
        }

        // Edits go into the live save data every frame, and EndWithOutSave is what reverts them.
        for (int i = 0; i < charaButtonList.Count; i++)
        {
            userDataUtil.optionSaveData.CharaVoice[i] = charaButtonList[i].GetComponent<OptionCharaSoundButton>().onoff;
        }
        
        // Row 0 shows block1 fully and dims block2 to half alpha, and row 1 does the reverse. Any
        // higher row leaves both alphas as they were.
        if (lastSelect < 1)
        {
            block1.GetComponent<CanvasGroup>().alpha = 1f;
            block2.GetComponent<CanvasGroup>().alpha = 0.5f;
        }
        else if (lastSelect < 2)
        {
            block1.GetComponent<CanvasGroup>().alpha = 0.5f;
            block2.GetComponent<CanvasGroup>().alpha = 1f;
        }
    }

    /// <summary>
    /// 選択可能判定
    /// </summary>
    private bool CheckSelect(int index)
    {
        return optionList[index].GetComponent<OptionSelectBase>().isEnable();
    }

    /// <summary>
    /// 選択処理
    /// </summary>
    private void SetSelect(int index)
    {
        // Clamping means up on row 0, or down on the last row, stays put.
        if (index >= optionList.Count)
        {
            index = optionList.Count - 1;
        }
        if (index < 0)
        {
            index = 0;
        }
        // The sound, voice cue and info text fire only when the row actually changes.
        if (lastSelect != index)
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
            if (index == 0) {
                SystemSoundPlayer.playSystemVoice(30);
                infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SOUND_OPTION2_INFO_MESSAGE1);
            }
            else if (index == 1) {
                SystemSoundPlayer.playSystemVoice(31);
                infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SOUND_OPTION2_INFO_MESSAGE2);
            }
        }
        // Only one row stays enabled, and every index other than 0 enables optionList[1].
        for (int i = 0; i < optionList.Count; i++) {
            optionList[i].GetComponent<OptionSelectBase>().SetEnable(false);
        }
        if (index == 0)
        {
            optionList[0].GetComponent<OptionSelectBase>().SetEnable(true);
        }
        else
        {
            optionList[1].GetComponent<OptionSelectBase>().SetEnable(true);
        }

        lastSelect = index;
    }

    /// <summary>
    /// 表示設定
    /// </summary>
    private bool[] CharaVoice = new bool[] { true, true, true, true, true, true, true, true, true, true, true, };
    /// <summary>
    /// Together with CharaVoice above, this holds the values taken on enable, which EndWithOutSave
    /// writes back.
    /// </summary>
    private int SystemVoiceType = -1;
    private void ShowSaveData()
    {
        for (int i = 0; i < CharaVoice.Length; i++)
        {
            CharaVoice[i] = userDataUtil.optionSaveData.CharaVoice[i];
        }
        SystemVoiceType = userDataUtil.optionSaveData.SystemVoiceType;

        for (int i = 0; i < charaButtonList.Count; i++)
        {
            charaButtonList[i].GetComponent<OptionCharaSoundButton>().onoff = userDataUtil.optionSaveData.CharaVoice[i];
        }

        // Maps the saved value to a checker choice: 8 or more shows 8, 0 to 7 show themselves, and
        // negatives show 9. For example, a saved 10 shows 8 and -1 shows 9.
        int voiceChoice = 9;
        if (userDataUtil.optionSaveData.SystemVoiceType >= 8)
        {
            voiceChoice = 8;
        }
        else if (userDataUtil.optionSaveData.SystemVoiceType >= 0)
        {
            voiceChoice = userDataUtil.optionSaveData.SystemVoiceType;
        }
        optionList[1].GetComponent<OptionSelectChecker>().SetCheck(voiceChoice);
    }

    /// <summary>
    /// デフォルトボタン押下
    /// </summary>
    public void SetDefault()
    {
        // A fresh OptionData supplies the default values.
        userDataUtil.OptionData tmpOptionData = new userDataUtil.OptionData();
        for (int i = 0; i < userDataUtil.optionSaveData.CharaVoice.Length; i++) {
            userDataUtil.optionSaveData.CharaVoice[i] = tmpOptionData.CharaVoice[i];
        }
        userDataUtil.optionSaveData.SystemVoiceType = tmpOptionData.SystemVoiceType;
        ShowSaveData();
        // Returns to row 0 without a cursor sound, as in OnEnable, and resets both controls with
        // setSelect(0) and SetOption(0).
        lastSelect = 0;
        SetSelect(lastSelect);
        optionList[0].GetComponent<OptionSelectChara>().setSelect(0);
        optionList[1].GetComponent<OptionSelectChecker>().SetOption(0);
    }

    /// <summary>
    /// 調整終了ボタン押下
    /// </summary>
    public void EndAndSave()
    {
        // Edits already live in optionSaveData, so saving needs no copy step first.
        userDataUtil.saveOption();
    }

    /// <summary>
    /// キャンセル
    /// </summary>
    public void EndWithOutSave()
    {
        // Restores the copied values into the live data only. Nothing is persisted here.
        for (int i = 0; i < CharaVoice.Length; i++)
        {
            userDataUtil.optionSaveData.CharaVoice[i] = CharaVoice[i];
        }
        userDataUtil.optionSaveData.SystemVoiceType = SystemVoiceType;
    }
}
