/*
 * Drives a popup for one save entry in three steps: a first menu of sort, move and delete; a
 * sort-order list; and a move-target list. Each step is a ButtonGroup shown by its SetupStep
 * method. OpenMenu records the entry's index and group and shows the first step. The owner must
 * call doUpdate each frame, because Update does nothing. Finishing a sort, move or delete opens an
 * OK dialog whose close runs CloseMenu, which hides the root and fires the end callback once.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class savedataSeri : SingletonMonoBehaviour<savedataSeri>
{

    enum STEP
    {
        FirstMenu, SortMenu, MoveMenu
    }

    private int saveDataIndex;      //セーブデータの番号
    private int saveDataGroup;      //セーブデータのグループ

    /// <summary>
    /// Decides which ButtonGroup the keys and clickEnter act on.
    /// </summary>
    private STEP stepNow;

    private int FirstMenuSelect;

    private int SortMenuSelect;

    private int MoveMenuSelect;

    public bool changeMode = false;
    public List<Sprite> iconTextureList;
    public List<GameObject> filterIconList;

    //本体
    public GameObject root;
    public GameObject Step1Menu;
    public GameObject StepOrder;
    public GameObject MoveSelectRoot;
    public GameObject MoveSelect;
    public GameObject titleText;
    public GameObject savingTimeText;

    private Action<int> callback;
    private Action endCallback;
    private int changeFrom =-1;

    private void Start()
    {
        // A click in the move list reuses clickEnter, which reads the list's selected index rather
        // than the clicked one.
        MoveSelect.GetComponent<ButtonGroup>().SetClickCallBack(clickMove);
    }

    void Update()
    {

    }

    public void doUpdate()
    {
        // While any dialog is open, the three ButtonGroups stop reacting and keys are ignored, so
        // input meant for the dialog does not also drive the menu.
        if (MessageDialog.Instance.isOpened())
        {
            Step1Menu.GetComponent<ButtonGroup>().updateFlag = false;
            StepOrder.GetComponent<ButtonGroup>().updateFlag = false;
            MoveSelect.GetComponent<ButtonGroup>().updateFlag = false;
            return;
        }
        else
        {
            Step1Menu.GetComponent<ButtonGroup>().updateFlag = true;
            StepOrder.GetComponent<ButtonGroup>().updateFlag = true;
            MoveSelect.GetComponent<ButtonGroup>().updateFlag = true;
        }

        if (inputEvent.Instance.isTouch())
        {
            inputEvent.Instance.isMouseInGameObject(gameObject);
        }

        //パッド・キーボードで操作中の選択時処理
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
        {
            pushUp();
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
        {
            pushDown();
        }
        
        //決定時処理
        if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
        {
            clickEnter();
        }
        else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC))
        {
            clickEsc();
        }
    }

    public bool isOpened()
    {
        // The root's active flag is the menu's open state.
        return root.activeSelf;
    }
    
    public void OpenMenu(int index, int group, Action endCb)
    {
        saveDataIndex = index;
        saveDataGroup = group;
        // Every opening starts at the first step, whatever step was showing at the last close.
        root.SetActive(true);
        SetupStep1();
        SetFilterIcon();
        endCallback = endCb;
    }

    public void ExchangeOrder(int index, int group, Action endCb = null)
    {
        // Swaps the entry this menu was opened for with the entry at index.
        userDataUtil.ExchangeSavedata(saveDataIndex, index);
    }

    private void SetMenuForChange()
    {
        // Hides the menu without running endCallback, unlike CloseMenu.
        root.SetActive(false);
    }

    public void CloseMenu()
    {
        root.SetActive(false);

        if (endCallback != null)
        {
            endCallback();
        }
        // Cleared so that the callback runs at most once per OpenMenu.
        endCallback = null;
    }

    private void SetFilterIcon()
    {
        // Nine filter icons take their sprites from iconTextureList, indexed by each group's saved
        // icon number. iconTextureList must therefore cover every saved number.
        for (int i = 0; i < 9; i++)
        {
            filterIconList[i].GetComponent<Image>().sprite = iconTextureList[userDataUtil.optionSaveData.saveGroupIcon[i]];
        }
    }

    public void SetupStep1()
    {
        Step1Menu.SetActive(true);
        StepOrder.SetActive(false);
        MoveSelectRoot.SetActive(false);
        stepNow = STEP.FirstMenu;
    }

    public void SetupStepSort()
    {
        Step1Menu.SetActive(false);
        StepOrder.SetActive(true);
        MoveSelectRoot.SetActive(false);
        stepNow = STEP.SortMenu;
    }

    public void SetupStepMove()
    {
        Step1Menu.SetActive(false);
        StepOrder.SetActive(false);
        MoveSelectRoot.SetActive(true);
        stepNow = STEP.MoveMenu;
    }

    public void click()
    {
        if (callback != null)
        {
            callback(saveDataIndex);
        }
    }

    public int GetSaveIndex()
    {
        return saveDataIndex;
    }

    public void clickMove(int index)
    {
        clickEnter();
    }

    public void clickEnter()
    {
        switch (stepNow)
        {
            case STEP.FirstMenu:
                // Button 0 opens the sort list, 1 opens the move list and 2 asks for deletion. Any
                // other value does nothing.
                FirstMenuSelect = Step1Menu.GetComponent<ButtonGroup>().selected;
                //ソート
                if (FirstMenuSelect == 0)
                {
                    SetupStepSort();
                    break;
                }
                //移動
                else if (FirstMenuSelect == 1)
                {
                    SetupStepMove();
                    break;
                }
                //削除
                else if (FirstMenuSelect == 2)
                {
                    clickDelete();
                    break;
                }
                break;
            case STEP.SortMenu:
                SortMenuSelect = StepOrder.GetComponent<ButtonGroup>().selected;
                // The sort runs only on Yes. The sort type passed is the button index plus one, so
                // button 0 sends 1. On No, the sort step stays open.
                MessageDialog.Instance.OpenYesNoDialog(MessageDialog.SORT_MESSAGE, () =>
                {
                    userDataUtil.SortSaveData(SortMenuSelect + 1, saveDataGroup);
                    MessageDialog.Instance.OpenOkDialog(MessageDialog.SORT_OK_MESSAGE, CloseMenu);
                }, doCancel);
                break;
            case STEP.MoveMenu:
                MoveMenuSelect = MoveSelect.GetComponent<ButtonGroup>().selected;
                // The move happens at once without a Yes/No confirmation, then the OK dialog
                // closes the menu.
                userDataUtil.MoveSaveListGroup(saveDataIndex, MoveMenuSelect);
                MessageDialog.Instance.OpenOkDialog(MessageDialog.MOVE_OK_MESSAGE, CloseMenu);
                break;
        }
    }

    public void clickEsc()
    {
        // Esc closes the menu only from the first step. From the sort or move step it returns to
        // the first step.
        if (stepNow == STEP.FirstMenu)
        {
            CloseMenu();
        }
        else
        {
            SetupStep1();
        }
    }

    public void clickDelete()
    {
        // On No, doCancel does nothing and the menu stays on the first step.
        MessageDialog.Instance.OpenYesNoDialog(MessageDialog.DELETE_MESSAGE, doDelete, doCancel);
    }

    private void doDelete()
    {
        userDataUtil.deleteSingle(saveDataIndex);
        MessageDialog.Instance.OpenOkDialog(MessageDialog.DELETE_OK_MESSAGE, CloseMenu);
    }

    private void doCancel()
    {
    }

    public void pushUp()
    {
        switch (stepNow)
        {
            case STEP.FirstMenu:
                // ButtonGroup.SetSelect returns the index it settled on, and storing it back makes
                // the next key press start from there.
                FirstMenuSelect = Step1Menu.GetComponent<ButtonGroup>().SetSelect(FirstMenuSelect - 1);
                break;
            case STEP.SortMenu:
                SortMenuSelect = StepOrder.GetComponent<ButtonGroup>().SetSelect(SortMenuSelect - 1);
                break;
            case STEP.MoveMenu:
                MoveMenuSelect = MoveSelect.GetComponent<ButtonGroup>().SetSelect(MoveMenuSelect - 1);
                break;
        }
    }

    public void pushDown()
    {
        switch (stepNow)
        {
            case STEP.FirstMenu:
                FirstMenuSelect = Step1Menu.GetComponent<ButtonGroup>().SetSelect(FirstMenuSelect + 1);
                break;
            case STEP.SortMenu:
                SortMenuSelect = StepOrder.GetComponent<ButtonGroup>().SetSelect(SortMenuSelect + 1);
                break;
            case STEP.MoveMenu:
                MoveMenuSelect = MoveSelect.GetComponent<ButtonGroup>().SetSelect(MoveMenuSelect + 1);
                break;
        }
    }

    /// <summary>
    /// Only the first menu and the sort menu move; the move list keeps its position.
    /// </summary>
    public void setMenuPosY(float y)
    {
        Step1Menu.transform.localPosition = new Vector2(Step1Menu.transform.localPosition.x, y);
        StepOrder.transform.localPosition = new Vector2(StepOrder.transform.localPosition.x, y);
    }
}
