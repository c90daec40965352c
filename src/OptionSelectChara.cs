/*
 * A row of character voice buttons with one highlighted at a time. Hovering a button highlights it
 * and enables the row, the left and right keys move the highlight, and Enter toggles the
 * highlighted button as a click would.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class OptionSelectChara : OptionSelectBase
{
    public List<GameObject> charaList;
    /// <summary>
    /// Index of the highlighted button, kept so SetEnable can restore it.
    /// </summary>
    int lastSelect = 0;

    System.Action<int, bool> onOffCB = null;
    public void SetOnoffCB(System.Action<int,bool> cb) {
        onOffCB = cb;
    }

    /// <summary>
    /// Re-highlights the last button before turning the row on, so key input acts on a visible
    /// choice.
    /// </summary>
    public void SetEnable() {
        setSelect(lastSelect);
        enable = true;
    }


    void Update()
    {
        if (inputEvent.stopUpdate) {
            return;
        }

        if (enable) {

            // マウスでキャラ取得
            for (int i = 0; i < charaList.Count; i ++) {
                // The first hovered button in list order wins; the break keeps a later overlapping
                // one from taking over in the same frame.
                if (charaList[i].GetComponent<OptionCharaSoundButton>().cursorOn()) {
                    setSelect(i);
                    break;
                }
            }

        }
        else {

            // enable が false かつ 一つのキャラにマウスがある時 enable を trueにする
            for (int i = 0; i < charaList.Count; i++) {
                if (charaList[i].GetComponent<OptionCharaSoundButton>().cursorOn()) {
                    setSelect(i);
                    enable = true;
                    break;
                }
            }

        }

        if (enable) {
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)) {
                setSelect(lastSelect - 1);
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)) {
                setSelect(lastSelect + 1);
            }

            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER)) {
                charaList[lastSelect].GetComponent<OptionCharaSoundButton>().doTouch();
            }
        }

    }

    public void setSelect(int index) {

        // The cursor sound plays only when the requested index differs from the current one, so
        // hovering the same button every frame stays silent.
        if (index != lastSelect) {  // 選択が変わったらSEを鳴らす
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }

        // Out-of-range indices clamp to the ends; with 4 buttons, moving right from 3 asks for 4
        // and stays at 3.
        if (index > charaList.Count - 1) {
            index = charaList.Count - 1;
        }
        if (index < 0) {
            index = 0;
        }
        lastSelect = index;
        for(int i = 0; i < charaList.Count; i++) {
            if (i == index) {
                charaList[i].GetComponent<OptionCharaSoundButton>().selected = true;
            }
            else {
                charaList[i].GetComponent<OptionCharaSoundButton>().selected = false;
            }
        }
    }

    private void removeSelect() {
        lastSelect = -1;
        for (int i = 0; i < charaList.Count; i++) {
            charaList[i].GetComponent<OptionCharaSoundButton>().selected = false;
        }
    }

    
    
}
