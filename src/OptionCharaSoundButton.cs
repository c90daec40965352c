/*
 * Shows one character voice toggle. Each frame it lights its selector when hovered or marked
 * selected by its owner, flips its on/off state on a click while hovered, and swaps sprite or tint
 * to match.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class OptionCharaSoundButton : MonoBehaviour
{
    public Sprite onSpriteNormal;
    public Sprite offSpriteNormal;
    public GameObject selector;
    public int voiceIndex;
    public bool selected;
    public bool onoff;


    void Start()
    {
    }

    void Update()
    {
        if (inputEvent.stopUpdate) {
            return;
        }
        // selected is set from outside, so the selector can show without hover, but a click still
        // needs the cursor on this object because isTouch checks cursorOn.
        if (cursorOn() || selected) {
            selector.SetActive(true);
            if (isTouch()) {
                doTouch();
            }
        }
        else {
            selector.SetActive(false);
        }
        if (onoff) {
            // The on state puts back onSpriteNormal when one is set.
            if(onSpriteNormal != null) {
                GetComponent<Image>().sprite = onSpriteNormal;
            }
            GetComponent<Image>().color = Color.white;
        }
        else {
            // Off uses offSpriteNormal when set and otherwise dims to half alpha; the on branch
            // resets the tint to full white.
            if(offSpriteNormal != null) {
                GetComponent<Image>().sprite = offSpriteNormal;
            }
            else {
                GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            }
        }

    }

    public bool isTouch() {
        return cursorOn() && inputEvent.Instance.isTouch();
    }
    public bool cursorOn() {
        return inputEvent.Instance.isMouseInGameObject(gameObject,null);
    }
    public void doTouch() {
        // The new state picks the voice type passed on: 32 after turning on, 33 after turning off.
        onoff = !onoff;
        int type = 33;
        if (onoff)
        {
            type = 32;
        }
        SystemSoundPlayer.playCharaSystemVoice(voiceIndex, type);
    }
}
