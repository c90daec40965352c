/*
 * An option row with two indices: selected is the cursor, drawn through each option's
 * OptionDotPart, and checkOption is the chosen value, drawn by tinting each option's Image. A
 * click sets both and calls the click callback. Keys move only the cursor, and Enter commits it as
 * the choice and calls the callback. Options therefore need both components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionSelectChecker : OptionSelectBase
{
    public GameObject subGroup;

    public Color NotSelectColor = Color.gray;
    public Color SelectColor = Color.white;

    public List<GameObject> options;

    public int checkOption = 0;

    // Start is called before the first frame update
    void Start()
    {
        enable_key = true;
    }

    // 全てのステータスを今の値に合わせる
    public void SetStatus() {
        SetOption(selected);
        SetCheck(checkOption);
    }

    // Update is called once per frame
    void Update()
    {
        if (inputEvent.stopUpdate) {
            return;
        }
        for (int i = 0; i < options.Count; i++) {
            if (inputEvent.Instance.isMouseInGameObject(options[i],null)) {
                // Hovering turns keys back on as well as enabling the row.
                enable_key = true;
                SetEnable(true);

                if (inputEvent.Instance.isTouch()) {
                    SetOption(i);
                    SetCheck(i);
                    if (clickCB != null) {
                        clickCB(i);
                    }
                }
            }
        }

        // subGroup is dimmed to half alpha while keys are off and shown fully otherwise.
        if (subGroup) {
            if (!enable_key) {
                subGroup.GetComponent<CanvasGroup>().alpha = 0.5f;
            }
            else {
                subGroup.GetComponent<CanvasGroup>().alpha = 1.0f;
            }
        }

        // キー入力
        if (enable && enable_key) {

            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)) {
                SetOption(selected - 1);
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)) {
                SetOption(selected + 1);
            }

            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER)) {
                SetCheck(selected);
                if (clickCB != null) {
                    clickCB(selected);
                }
            }
        }
    }

    public void SetCheck(int index) {
        // Plays the cursor sound only when the choice changes. The index is then clamped, so with
        // 3 options, 5 becomes 2 and -1 becomes 0.
        if (index != checkOption) {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }
        if (index >= options.Count) {
            index = options.Count - 1;
        }
        if (index < 0) {
            index = 0;
        }
        checkOption = index;
        // Only the chosen option gets SelectColor; all the others get NotSelectColor.
        for (int i = 0; i < options.Count; i++) {
            if (index == i) {
                options[i].GetComponent<Image>().color = SelectColor;
            }
            else {
                options[i].GetComponent<Image>().color = NotSelectColor;
            }
        }
        
    }
    public void SetOption(int index) {
        if (index != selected) {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }
        if (index >= options.Count) {
            index = options.Count - 1;
        }
        if (index < 0) {
            index = 0;
        }
        selected = index;
        // Exactly one dot is on after this: the cursor's.
        for (int i = 0; i < options.Count; i++) {
            if (index == i) {
                options[i].GetComponent<OptionDotPart>().SetSelect(true);
            }
            else {
                options[i].GetComponent<OptionDotPart>().SetSelect(false);
            }
        }
    }
}
