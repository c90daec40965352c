/*
 * One save-data slot entry. Setup fills the slot number, title, timestamp, day and moon images,
 * blood meter and thumbnail, and stores the slot index, the click callback and the language the
 * save was made in. Update is empty, so the owner polls doUpdate, and a touch inside this object
 * reaches the callback through click. CheckLanguage then flags saves made in another language.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class savedataUIBlock : MonoBehaviour
{
	public	GameObject			titleText;
	public	GameObject			noText;
	public	GameObject			savingTimeText;
	public	GameObject			thumnail;
	public	GameObject			dayObject;
	public	GameObject			moonObject;
	public	GameObject			bloodMeter;
	public	List<Sprite>		moonSpriteList;
	public	List<Sprite>		daySpriteList_jp;
	public	List<Sprite>		daySpriteList_us;
	public	List<Sprite>		daySpriteList_cn;
	public	List<Sprite>		daySpriteList_tw;
	[SerializeField] Image		imgUnableLoad;
	[SerializeField] Image		imgLanguage;
	[SerializeField] Sprite[]	spriteLanguage;
	int							saveDataIndex;
	int							languageIdx;

	Action<int, GameObject>		callback;

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	public void		doUpdate()
	{
		// Returns early while inputEvent.stopUpdate is set, so no touch is handled during that
		// time.
		if (inputEvent.stopUpdate) return;

		if (inputEvent.Instance.isTouch() && inputEvent.Instance.isMouseInGameObject(this.gameObject) == true)
		{
			this.click();
		}
	}

	/// <summary>
	/// セットアップ
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="day">行動日数</param>
	/// <param name="moon">月齢</param>
	/// <param name="bloodmeter">タイムパラドックスメーター</param>
	/// <param name="timeStamp">時間</param>
	/// <param name="index">セーブデータ番号</param>
	/// <param name="thumbnailPath">サムネイルパス</param>
	/// <param name="cb">コールバック関数</param>
	/// <param name="languageIdx">言語</param>
	/// <param name="byteData">バイトデータ</param>
	public void		Setup(string title, int day, int moon, float bloodmeter, string timeStamp, int index, string thumbnailPath, Action<int, GameObject> cb, int languageIdx = 0, byte[] byteData = null)
	{
		this.saveDataIndex				= index;
		// Format "00" pads to two digits: index 3 shows "no. 03", index 123 shows "no. 123".
		this.noText.GetComponent<Text>().text	= "no. " + this.saveDataIndex.ToString("00");

		titleText.GetComponent<Text>().text		= title;
		savingTimeText.GetComponent<Text>().text	= timeStamp;

		// Japanese sprites are the default; any language index not matched below keeps them.
		List<Sprite>					spriteList		= this.daySpriteList_jp;

		switch (LocalizedAssetMgr.Instance.GetLanguageIndexNow())
		{
		case (int)LocalizedAssetMgr.eLanguage.en_us:
			spriteList		= this.daySpriteList_us;
			break;
		case (int)LocalizedAssetMgr.eLanguage.zh_cn:
			spriteList		= this.daySpriteList_cn;
			break;
		case (int)LocalizedAssetMgr.eLanguage.zh_tw:
			spriteList		= this.daySpriteList_tw;
			break;
		}

		// day and moon index their lists directly and must be within range; a null entry hides
		// that image instead of showing it.
		dayObject.GetComponent<Image>().sprite		= spriteList[day];

		if (spriteList[day] == null)
		{
			dayObject.SetActive(false);
		}
		else
		{
			dayObject.SetActive(true);
		}

		if (this.moonSpriteList[moon] == null)
		{
			moonObject.SetActive(false);
		}
		else
		{
			moonObject.SetActive(true);
			moonObject.GetComponent<Image>().sprite		= this.moonSpriteList[moon];
		}

		// A negative value hides the meter; otherwise the value is a percentage scaled to a
		// fraction, so 75 becomes 0.75.
		if (bloodmeter < 0.00f)
		{
			bloodMeter.SetActive(false);
		}
		else
		{
			bloodMeter.SetActive(true);
			bloodMeter.GetComponent<bloodmeter>().percentage		= bloodmeter * 0.01f;
		}
		// "quick" always hides the thumbnail. Otherwise the image is built only from byteData, and
		// thumbnailPath is used only to decide whether to try.
		if(thumbnailPath == "quick")
		{
			thumnail.SetActive(false);
		}
		else if (thumbnailPath != "" || byteData != null)
		{
			thumnail.SetActive(true);
			Sprite		sprite					= ScreenCapture.GetScreenShot(byteData);

			if (sprite != null)
			{
				thumnail.GetComponent<Image>().sprite			= sprite;
				thumnail.GetComponent<Image>().color			= Color.white;
			}
			else
			{
				thumnail.SetActive(false);
			}
		}
		else
		{
			thumnail.SetActive(false);
		}

		callback			= cb;
		this.languageIdx	= languageIdx;
	}

	public void CheckLanguage()
	{
		int idx = LocalizedAssetMgr.Instance.GetLanguageIndexNow();
		// The warning image shows whenever the save's language differs from the current one;
		// languageIdx also selects the language badge, so it must be a valid index into
		// spriteLanguage.
		imgUnableLoad.gameObject.SetActive(languageIdx != idx);
		imgLanguage.sprite = spriteLanguage[languageIdx];
		imgLanguage.SetNativeSize();
	}
	
	public void click()
	{
		// Before Setup the callback is null, so a click does nothing.
		if (callback != null)
		{
			// Passing both the index and this object lets one shared callback tell which slot was
			// clicked.
			callback(this.saveDataIndex, this.gameObject);
		}
	}

	public int GetSaveIndex()
	{
		return this.saveDataIndex;
	}

	public GameObject GetGameObject()
	{
		return	this.gameObject;
	}
}
