/*
 * One on/off dot or checkbox image. SetSelect records the state and shows it with a sprite, a
 * selector object or a tint, and the two hit tests let owners detect hover and clicks on it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class OptionDotPart : MonoBehaviour
{
    public Sprite onSprite;
    public Sprite offSprite;

    public GameObject selectorObj;

    public bool selected = false;

    void Start()
    {
        // Applies the inspector value at start so the visuals match selected.
        SetSelect(selected);
    }

    public bool CheckOn() {
        return inputEvent.Instance.isMouseInGameObject(gameObject,null);
    }

    public bool CheckTouch() {
        return inputEvent.Instance.isTouch() &&  inputEvent.Instance.isMouseInGameObject(gameObject,null);
    }

    public void SetSelect(bool flag) {
        selected = flag;
        if (flag) {
            if(onSprite != null) {
                GetComponent<Image>().sprite = onSprite;
            }
            if(selectorObj != null) {
                selectorObj.SetActive(true);
            }
            else {
                GetComponent<Image>().color = Color.white;
            }
        }
        else {
            // Off uses the first one present of offSprite, selectorObj or a half-alpha tint. On
            // sets onSprite if given, then shows the selector or else resets the tint to white.
            if(offSprite != null) {
                GetComponent<Image>().sprite = offSprite;
            }
            else if(selectorObj != null) {
                selectorObj.SetActive(false);
            }
            else {
                GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            }
        }
    }

    public void SetReversal() {
        SetSelect(!selected);
    }

}
