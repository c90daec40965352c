/*
 * Keeps a scrolling backlog of past lines. AddLog creates one messageLogBlock per line and adds it
 * to both logList and the ButtonGroup's buttonList, so their indices match, and drops the oldest
 * entry once LOG_MAX is reached. While ObjectRoot is active, Update moves the selection with keys,
 * the wheel or the mouse, highlights it, and calls CalcScroll so the selected block stays in view.
 * AddVoice stores a voice name that the next AddLog takes up, and clicking that block plays the
 * voice again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class messageLog : SingletonMonoBehaviour<messageLog>
{

    //--------------------------------
    public GameObject ObjectRoot;
	public GameObject messageRoot;
    public GameObject messageBlockPrefab;

	public Camera targetCam;
    //--------------------------------
    private List<messageLogBlock> logList = new List<messageLogBlock>();

    /// <summary>
    /// Turned off through SetLogMode. While it is false, AddLog drops lines.
    /// </summary>
    private bool isLog = true;

    /// <summary>
    /// Index into both logList and the ButtonGroup's buttonList.
    /// </summary>
    private int selected=0;
	//セリフ履歴の最大数
    public int LOG_MAX;

	public GameObject scrollObj;

	ScrollRect scroll;

	void Start()
	{
		// Hover and click report the ButtonGroup index, which can be used as the logList index
		// because both lists are added to and removed from in the same order.
		messageRoot.GetComponent<ButtonGroup>().SetMouseOnCallBack((int index) =>
		{
			selected = index;
		});

		messageRoot.GetComponent<ButtonGroup>().SetClickCallBack((int index) =>
		{
			selected = index;
			doClick();
		});

	}

	void doClick()
	{
		logList[selected].click();
	}


	// Update is called once per frame
	void Update()
    {
		if (!ObjectRoot.activeSelf)
			return;

		// The ButtonGroup reacts to the mouse only while the pointer is over scrollObj as seen by
		// targetCam.
		if (inputEvent.Instance.isMouseInGameObject(scrollObj, targetCam))
		{
			messageRoot.GetComponent<ButtonGroup>().updateFlag=true;
		}
		else
		{
			messageRoot.GetComponent<ButtonGroup>().updateFlag = false;
		}

		if (logList.Count == 0)
			return;

		bool isUp = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP);

		bool isDown = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN);

		bool isDecide = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER);

		bool isUp5 = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_PAGE_UP);

		bool isDown5 = inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_PAGE_DOWN);

		bool isWheelUp = inputEvent.Instance.isMouseWheelUp();

		bool isWheelDown = inputEvent.Instance.isMouseWheelDown();

		// Up and down move one entry, and page keys move five, clamped to 0..Count-1. With 3
		// entries and selected at 1, a page down gives 6, which is clamped to 2.
		if(isUp || isWheelUp)
        {
            selected -= 1;
            if(selected < 0)
            {
                selected = 0;
            }
		}
		else if(isDown || isWheelDown)
		{
            selected += 1;

            if(selected >= logList.Count)
            {
                selected = logList.Count - 1;
            }
		}

        if(isUp5)
        {
            selected -= 5;
            if(selected < 0)
            {
                selected = 0;
            }
        }
        else if(isDown5)
        {
            selected += 5;

            if(selected >= logList.Count)
            {
                selected = logList.Count - 1;
            }
        }

		if(isDecide)
		{
			doClick();
		}

        // All entries are cleared first, so exactly one block is highlighted.
        for(int i=0;i<logList.Count;i++)
        {
			logList[i].SetSelect(false);
		}
        
        logList[selected].SetSelect(true);

        messageRoot.GetComponent<ButtonGroup>().SetSelect(selected);

		CalcScroll();
    }

	/// <summary>
	/// Measures from the bottom of the content, with a 30-unit gap between blocks. With three
	/// blocks of 88 and selected at 1: bottom = 324 and selBottom = 88, then selTop = 176, and
	/// these become 236 and 118.
	/// </summary>
	void CalcScroll()
	{
		//一番したの項目の底辺
		float bottom=0;

		//選択項目の底辺
		float selBottom=0;

		for(int i=0;i<logList.Count;i++)
		{
			RectTransform rect=logList[i].GetComponent<RectTransform> ();

			bottom += rect.sizeDelta.y;
			bottom += 30;
			if(i<selected)
			{
				selBottom += rect.sizeDelta.y;
				selBottom += 30;
			}
		}

		if (bottom > 0)
			bottom -= 30;

		if (selBottom > 0)
			selBottom -= 30;

		//選択項目の頭
		float selTop= selBottom + logList[selected].GetComponent<RectTransform> ().sizeDelta.y;

		//アイテム表示窓の親
		RectTransform parentRect = messageRoot.GetComponent<RectTransform> ();

		//アイテム表示窓
		RectTransform viewRect = scrollObj.GetComponent<RectTransform>();

		//表示窓可動域最大位置(底辺基準)
		float maxBelow = (scrollObj.GetComponent<ScrollRect> ().verticalNormalizedPosition * (parentRect.sizeDelta.y -  viewRect.sizeDelta.y) ) +  viewRect.sizeDelta.y;

		//表示窓可動域最小位置
		float minBelow = (scrollObj.GetComponent<ScrollRect> ().verticalNormalizedPosition * (parentRect.sizeDelta.y -  viewRect.sizeDelta.y));

		//表示窓底辺下限値
		selBottom=bottom-selBottom;

		//表示窓底辺上限値
		selTop=bottom-selTop-30;

		// maxBelow and minBelow are the visible window's top and bottom edges, measured on the
		// same axis, where a normalized position of 0 is the bottom. If the selected block is
		// inside that range, nothing scrolls.
		if(maxBelow>selBottom && selTop> minBelow)
		{
			return;
		}

		if(maxBelow <= selBottom)
		{
			// Otherwise the block's edge is lined up with the window by dividing by the scrollable
			// range, which is the parent's height minus the window's height.
			scrollObj.GetComponent<ScrollRect> ().verticalNormalizedPosition= (selBottom- viewRect.sizeDelta.y) / (parentRect.sizeDelta.y -  viewRect.sizeDelta.y);
		}
		else if(selTop<=minBelow)
		{
			scrollObj.GetComponent<ScrollRect> ().verticalNormalizedPosition=selTop/ (parentRect.sizeDelta.y -  viewRect.sizeDelta.y);
		}

	}

	public void Clear()
	{
		for(int i=0;i<logList.Count;i++)
		{
			Destroy(logList[i].gameObject);
		}

		// Both lists are emptied together so their indices stay aligned.
		logList.Clear();


		messageRoot.GetComponent<ButtonGroup>().buttonList.Clear();

	}

    public void SetLogMode(bool onoff)
    {
        isLog = onoff;
    }



	public void AddLog(string name,string message)
	{
		if (!isLog)
		{
			return;
		}

		GameObject newContent = Instantiate(messageBlockPrefab);

		messageLogBlock log = newContent.GetComponent<messageLogBlock>();

		newContent.transform.SetParent(messageRoot.transform);
		newContent.transform.localScale = new Vector3 (1f, 1f, 1f);

		log.Setup(name, message);

		
		// Assigned after Setup, because Setup resets voiceName. It is then reset here so the next
		// line does not reuse it.
		log.voiceName = voiceNameTemp;
		voiceNameTemp = "";

		if (logList.Count >= LOG_MAX)
		{
			// The oldest entry is removed from index 0 of both lists, which keeps them aligned.
			messageRoot.GetComponent<ButtonGroup>().buttonList.RemoveAt(0);

			Destroy(logList[0].gameObject);
			logList.RemoveAt(0);
		}

		
		
		messageRoot.GetComponent<ButtonGroup>().buttonList.Add(log.gameObject);
		logList.Add(log);

	}

	string voiceNameTemp="";
	public void AddVoice(string voiceName)
	{
		voiceNameTemp = voiceName;
	}

	public void SwitchOnOff()
	{
        ObjectRoot.SetActive(!ObjectRoot.activeSelf);
		// waitMessageNext follows the backlog's visibility. Opening the backlog scrolls to the
		// bottom and selects the newest line.
		inputEvent.Instance.waitMessageNext = ObjectRoot.activeSelf;

		if (scroll == null)
			scroll = scrollObj.GetComponent<ScrollRect>();

		scroll.verticalNormalizedPosition = 0;

		if (logList.Count == 0)
			return;

		selected = logList.Count - 1;
		logList[selected].SetSelect(true);
		messageRoot.GetComponent<ButtonGroup>().SetSelect(selected);
		CalcScroll();

	}

	public bool isOn()
	{
        return ObjectRoot.activeSelf;
	}
}
