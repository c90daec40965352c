/*
 * A level meter made of dots. Choosing index n lights every dot from 0 up to n, picked by clicking
 * a dot or by the left and right keys while the row is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionSelectDotRange : OptionSelectBase
{
    /// <summary>
    /// Key gate for this row; the inherited enable_key is not consulted here.
    /// </summary>
    public bool enable_key2 = true;

    public List<GameObject> dots;

    // Start is called before the first frame update
    void Start()
    {
        SetDot(selected);
    }

    // Update is called once per frame
    void Update()
    {
        if (inputEvent.stopUpdate) {
            return;
        }
        if (inputEvent.Instance.isTouch()) {
            for (int i = 0; i < dots.Count; i++) {
                if (dots[i].GetComponent<OptionDotPart>().CheckOn()) {
                    SetEnable(true);
                    SetDot(i);
                }
            }
        }

        if (enable && enable_key2) {
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)) {
                SetDot(selected - 1);
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)) {
                SetDot(selected + 1);
            }
        }
    }

    public void SetDot(int index) {
        if (selected != index) {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }
        
        index = Mathf.Clamp(index, 0, dots.Count - 1);
        selected = index;
        for (int i = 0; i < dots.Count; i++) {
            // With 5 dots, index 2 lights dots 0, 1 and 2 and turns off 3 and 4; out-of-range
            // indices are clamped first.
            if (i <= selected) {
                dots[i].GetComponent<OptionDotPart>().SetSelect(true);
            }
            else {
                dots[i].GetComponent<OptionDotPart>().SetSelect(false);
            }
        }
    }
}
