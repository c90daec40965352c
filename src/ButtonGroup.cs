/*
 * Highlights one button in a list by giving it full CanvasGroup alpha and fading the others, and
 * reports pointer hover and touch to callbacks the caller registers. Each frame Update tests every
 * button against the pointer; depending on clickSelectFlag, either hovering or touching moves the
 * selection through SetSelect. SetSelect clamps or wraps the index, plays a cursor sound when the
 * index changes, and sets each button's alpha. OnEnable adds a CanvasGroup to any button missing
 * one, so SetSelect has something to fade. commandSet only bundles a command, message, label and
 * parameter strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class commandSet
{
    public string              command;
    public string              message;
    public string              label;
    /// <summary>
    /// Filled from the params arguments in order; a call with no extra arguments leaves it empty.
    /// </summary>
    public List<string>        para_list = new List<string>();
    public bool                extend;

    public commandSet( string cmd, string mes, string lb, params string[] para )
    {
        command = cmd;
        message = mes;
        label   = lb;
        for( int i = 0; i < para.Length; i++ )
        {
            para_list.Add( para[i] );
        }
        extend  = false;
    }
}

public class ButtonGroup : MonoBehaviour
{
    public Camera            targetCamera;

    public List<GameObject>  buttonList = new List<GameObject>();
    public bool              selectLoop;

    public bool              updateFlag = true;

    /// <summary>
    /// Set by SetNonSelect and cleared by SetSelect; while true, OnEnable does not restore the
    /// highlight.
    /// </summary>
    bool                     unSelected;
    /// <summary>
    /// Holds the index last applied by SetSelect; a value set before enabling is clamped or wrapped
    /// when OnEnable passes it through SetSelect.
    /// </summary>
    public int               selected;
    [SerializeField]
    float                    offAlpha = 0.5f;

    /// <summary>
    /// The callbacks stay null until their setters are called, and Update skips any that are null.
    /// </summary>
    Action<int>              clickCb;
    Action<int>              onCb;
    Action                   onNothingCb;

    public bool              clickSelectFlag;

    public bool              alwaysUpdate;

    /// <summary>
    /// 非選択のボタンに透明度設定
    /// ボタンの種類によって調整する必要がある
    /// </summary>
    public void SetOffAlpha( float a )
    {
        offAlpha = a;
    }

    void OnEnable()
    {
        for( int i = 0; i < buttonList.Count; i++ )
        {
            // Only buttons lacking a CanvasGroup get one, and only those have their scale reset to
            // 1.
            if( buttonList[i].GetComponent<CanvasGroup>() == null )
            {
                buttonList[i].AddComponent<CanvasGroup>();
                buttonList[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            }
        }

        if ( !unSelected )
        {
            SetSelect( selected );
        }
    }

    void Update()
    {
        // A global stop flag pauses every group except those with alwaysUpdate set.
        if ( inputEvent.stopUpdate && !alwaysUpdate )
        {
            return;
        }

        if ( updateFlag == false )
        {
            return;
        }

        bool noSelect = true;

        // When several buttons are under the pointer, each fires its callbacks in list order, and
        // with hover selection the last one ends up selected.
        for ( int i = 0; i < buttonList.Count; i++ )
        {
            if ( inputEvent.Instance.isMouseInGameObject( buttonList[i], targetCamera ) )
            {
                noSelect = false;

                // With clickSelectFlag false, hovering selects; with it true, only a touch while
                // over the button selects.
                if ( !clickSelectFlag )
                {
                    SetSelect( i );
                }

                if ( onCb != null )
                {
                    onCb( i );
                }

                if ( inputEvent.Instance.isTouch() )
                {
                    if ( clickSelectFlag )
                    {
                        SetSelect( i );
                    }

                    if ( clickCb != null )
                    {
                        clickCb( i );
                    }
                }
            }
        }
        // Fires on every frame the pointer is over none of the buttons, not just once.
        if ( noSelect && onNothingCb != null )
        {
            onNothingCb();
        }
    }

    public GameObject GetSelectedObj()
    {
        return buttonList[ selected ];
    }

    public int GetSelected()
    {
        return selected;
    }

    public void SetClickCallBack( Action<int> callback )
    {
        clickCb = callback;
    }

    public void SetMouseOnCallBack( Action<int> callback )
    {
        onCb = callback;
    }

    public void SetMouseOnNothingCallBack( Action callback )
    {
        onNothingCb = callback;
    }

    public int SetSelect( int index )
    {
        // カーソルが変わった時だけSE再生
        if ( selected != index )
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }

        unSelected = false;
        // With 4 buttons, loop mode turns any negative index into 3 and any index from 4 up into
        // 0; non-loop mode turns them into 0 and 3.
        if ( selectLoop )
        {
            if ( index < 0 )
            {
                index = buttonList.Count - 1;
            }
            if( index >= buttonList.Count )
            {
                index = 0;
            }
        }
        else
        {
            if( index < 0 )
            {
                index = 0;
            }
            if( index >= buttonList.Count )
            {
                index = buttonList.Count - 1;
            }
        }
        for ( int i = 0; i < buttonList.Count; i++ )
        {
            CanvasGroup cg = buttonList[i].GetComponent<CanvasGroup>();
            // Buttons without a CanvasGroup are skipped and keep their current alpha.
            if ( cg != null )
            {
                if ( index == i )
                {
                    cg.alpha = 1.0f;
                }
                else
                {
                    cg.alpha = offAlpha;
                }
            }
        }
        selected = index;
        // Returns the adjusted index, so a caller stepping by one learns where the selection
        // actually landed.
        return index;
    }

    public void SetNonSelect()
    {
        // selected keeps its old value, so GetSelected still returns the previous index.
        unSelected = true;
        for ( int i = 0; i < buttonList.Count; i++ )
        {
            buttonList[i].GetComponent<CanvasGroup>().alpha = offAlpha;
        }
    }
}
