/*
 * Drives the visuals of one selectable entry. Setup picks which child variant is shown from a type
 * number and an unlocked flag, and SetSelect then swaps that variant's selected and unselected
 * objects. Setup must run first, since SetSelect relies on the type and flag it stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class scriptSelectNode : MonoBehaviour
{
    public int type = 1;
    /// <summary>
    /// Unlocked flag stored by Setup; while it is false, SetSelect returns without changing
    /// anything.
    /// </summary>
    private bool onoff = false;
    //STEP番号
    public GameObject nodeType1 = null;
    public GameObject nodeType2 = null;
    public GameObject nodeType3 = null;
    public GameObject nodeNone = null;
    //平タブの例
    public GameObject nodeType1_Selected = null;
    public GameObject nodeType1_notSelected = null;
    //立タブの例
    public GameObject nodeType2_Selected = null;
    public GameObject nodeType2_notSelected = null;
    //立タブの例
    public GameObject nodeType3_Selected = null;
    public GameObject nodeType3_notSelected = null;

    //hiddenPointの赤、緑の表示、STEPの表示の切り分け
    public List<Sprite> hidePointSpriteList;

    // Use this for initialization
    void Start()
    {
    }

    public void Setup(int _type, bool _onoff)
    {
        type = _type;
        onoff = _onoff;

        if (onoff)
        {
            nodeNone.SetActive(false);
            nodeType1.SetActive(false);
            nodeType2.SetActive(false);
            nodeType3.SetActive(false);
            // Type 0 maps to nodeType1, 2 to nodeType3, and any other value to nodeType2;
            // SetSelect uses the same mapping.
            if (type == 0)
                nodeType1.SetActive(true);
            else if (type == 2)
                nodeType3.SetActive(true);
            else
                nodeType2.SetActive(true);
        }
        else
        {
            nodeType1.SetActive(false);
            nodeType2.SetActive(false);
            nodeType3.SetActive(false);
            nodeNone.SetActive(true);
            // Locked nodes pick their sprite by type, so hidePointSpriteList needs more than type
            // entries; type 1 needs at least two.
            nodeNone.GetComponent<UnityEngine.UI.Image>().sprite = hidePointSpriteList[type];
        }
    }

    public void SetSelect(bool selected)
    {
        if (!onoff)
            return;
        // Only the pair for this node's type is toggled; the other variants keep whatever state
        // they last had.
        if (type == 0)
        {
            nodeType1_Selected.SetActive(selected);
            nodeType1_notSelected.SetActive(!selected);
            nodeType1_Selected.GetComponent<imageAnimation>().show(selected);
        }
        else if (type == 2)
        {
            nodeType3_Selected.SetActive(selected);
            nodeType3_notSelected.SetActive(!selected);
            nodeType3_Selected.GetComponent<imageAnimation>().show(selected);
        }
        else
        {
            nodeType2_Selected.SetActive(selected);
            nodeType2_notSelected.SetActive(!selected);
            nodeType2_Selected.GetComponent<imageAnimation>().show(selected);
        }
    }
}
