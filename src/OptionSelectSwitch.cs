/*
 * A single-choice row: the selected option is tinted SelectColor and the rest NotSelectColor. The
 * choice is made by clicking an option, or by the left and right keys while both the row and its
 * keys are enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionSelectSwitch : OptionSelectBase
{
    public GameObject subGroup;

    public List<GameObject> options;

    public Color NotSelectColor = Color.gray;
    public Color SelectColor = Color.white;

    // Start is called before the first frame update
    void Start()
    {
        enable_key = true;
        // Applies the inspector selection at start so the colors match it.
        SetOption(selected);
    }

    // Update is called once per frame
    void Update()
    {
        if (inputEvent.stopUpdate) {
            return;
        }
        for (int i = 0; i < options.Count; i++) {
            // Hover only enables the row; keys come back on only after a click, and subGroup stays
            // dimmed while they are off.
            if (inputEvent.Instance.isMouseInGameObject(options[i],null)) {
                SetEnable(true);
                if (inputEvent.Instance.isTouch()) {
                    enable_key = true;
                    SetOption(i);
                }
            }
        }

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
        }
    }

    public void SetOption(int index) {
        if (selected != index) {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }
        // Clamped to the list ends, so with 2 options a right press at index 1 keeps 1.
        if (index >= options.Count) {
            index = options.Count - 1;
        }
        if (index < 0) {
            index = 0;
        }
        selected = index;
        for (int i = 0; i < options.Count; i++) {
            if (index == i) {
                options[i].GetComponent<Image>().color = SelectColor;
            }
            else {
                options[i].GetComponent<Image>().color = NotSelectColor;
            }
        }
    }
}
