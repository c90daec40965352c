/*
 * Moves a cursor over a grid of icons, maxX per row and maxY rows, driven by arrow keys or mouse
 * hover. Setup stores the starting index and the callback. Enter or a touch passes the current
 * index to the callback, while Esc passes the starting index back; in either case the object then
 * deactivates itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class groupIconSelector : MonoBehaviour
{
    [SerializeField] private GameObject curosr;
    [SerializeField] private List<GameObject> iconList;
    [SerializeField] private float basePosX;
    [SerializeField] private float basePosY;
    [SerializeField] private float rangePosX;
    [SerializeField] private float rangePosY;
    [SerializeField] private int maxX;
    [SerializeField] private int maxY;

    private int _selected;
    private int startSelected;

    private Action<int> callback;

    void Start()
    {
    }

    void Update()
    {
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
        {
            // Up and down move a whole row, since an index equals row * maxX + column.
            _selected -= maxX;
            SetSelect();
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
        {
            _selected += maxX;
            SetSelect();
        }

        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT))
        {
            // Left and right step by one index, so they cross row ends: with maxX 3, left from
            // index 3 lands on 2, the end of the row above.
            _selected -=  1;
            SetSelect();
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT))
        {
            _selected +=  1;
            SetSelect();
        }
        
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
            doCallBack(true);
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC))
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
            doCallBack(false);
        }

        for (int i = 0; i < iconList.Count; i++)
        {
            // Hovering over an icon selects it, and a touch while over it confirms.
            if (inputEvent.Instance.isMouseInGameObject(iconList[i].gameObject))
            {
                _selected = i;
                SetSelect();
                if (inputEvent.Instance.isTouch())
                {
                    doCallBack(true);
                }
            }
        }
    }

    private void SetSelect()
    {
        // Clamps to 0..maxX*maxY-1, which is the grid size, not iconList.Count.
        if (_selected < 0)
        {
            _selected = 0;
        }

        if (_selected >= (maxX * maxY))
        {
            _selected = (maxX * maxY) - 1;
        }

        // Converts the index to a column and a row. With maxX 3, index 5 gives x 2 and y 1. Rows
        // go downward because rangePosY is subtracted.
        int x = _selected % maxX;
        int y = _selected / maxX;

        curosr.transform.localPosition = new Vector2(basePosX + (rangePosX * x), basePosY - (rangePosY * y));
    }

    public void Setup(int selected, Action<int> cb)
    {
        _selected = selected;
        startSelected = selected;
        SetSelect();
        callback = cb;
    }

    public void doCallBack(bool decided)
    {
        if (callback != null)
        {
            if (decided)
            {
                callback(_selected);
            }
            else
            {
                // A cancel reports the index given to Setup, so the starting value comes back
                // unchanged.
                callback(startSelected);
            }
        }
        gameObject.SetActive(false);
    }

    public int GetSelected()
    {
        return _selected;
    }
}
