/*
 * Base for option rows: it keeps the selected index, an enabled flag that fades the row through
 * its CanvasGroup, a separate key flag and a click callback. Hovering any of the extra check
 * objects enables the row, and a click there reports that object's list index to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class OptionSelectBase : MonoBehaviour
{
    public List<GameObject> extraCheckGameObjects = new List<GameObject>();

    public int selected;
    protected bool enable = false;
    /// <summary>
    /// Lets subclasses switch key handling off apart from the hover-driven enabled state.
    /// </summary>
    protected bool enable_key = true;

    protected System.Action<int> clickCB = null;

    public void SetClickCb(System.Action<int> cb) {
        clickCB = cb;
    }

    // Update is called once per frame
    void Update()
    {
        if (inputEvent.stopUpdate) {
            return;
        }
        for (int i = 0; i < extraCheckGameObjects.Count; i++) {
            if (inputEvent.Instance.isMouseInGameObject(extraCheckGameObjects[i],null)) { 
                SetEnable(true);
                if (inputEvent.Instance.isTouch() && clickCB != null) {
                    clickCB(i);
                }
            }
        }
    }
    public void SetEnable(bool _enable) {
        enable = _enable;
        if (enable) {
            GetComponent<CanvasGroup>().alpha = 1.0f;
        }
        else {
            GetComponent<CanvasGroup>().alpha = 0.5f;
        }
    }
    public void SetKeyEnable(bool _enable) {
        enable_key = _enable;
    }
    public bool isEnable() {
        return enable;
    }
    public bool isKeyEnable() {
        return enable_key;
    }
    
}
