/*
 * Drives the message window: the message body goes into textList[0] and the speaker name into
 * textList[1], and both follow the alpha of imageList[0] and imageList[1] from spriteController.
 * showMessage stores the text through userDataUtil and then runs showMessageCor. The coroutine
 * reveals the text one character at a time, shows the next indicator, and waits for auto-play, a
 * key press or skip before it sets isEnd, which callers poll through isMessageEnd. Init builds
 * textList lazily and runs from Start or from the coroutine, whichever comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class messageController : spriteController
{

	/// <summary>
	/// Each object needs a textController. Index 0 holds the message body and index 1 the name.
	/// </summary>
	public List<GameObject> textObjectList;

	private List<textController> textList;


	/// <summary>
	/// False while showMessageCor is revealing or waiting, and true once it has finished all its
	/// waits.
	/// </summary>
	private bool isEnd;

	public bool autoPlayFlag;
	public bool skipPlayFlag;

	/// <summary>
	/// Seconds per character. Zero or less shows the whole message at once.
	/// </summary>
	public  float textinterval = 0.025f;

	/// <summary>
	/// Set by SetBackgroundAlpha. While it is false, SetBackgroundColor forces the colour's alpha
	/// to 0.
	/// </summary>
	private bool bgColorShow;

	public GameObject nextObject;

	private Image nextObjectImage;

	void Init()
	{
	    // This guard lets both Start and showMessageCor call Init without building textList twice.
	    if (textList != null)
	    {
		    return;
		}

		textList = new List<textController>();


		for (int i = 0; i < textObjectList.Count; i++)
		{
			textList.Add(textObjectList[i].GetComponent<textController>());

			textList[i].Init();

		}

		nextObjectImage = nextObject.GetComponentInChildren<Image>();

	}

	void Start()
	{
		// Init runs before base.Start, so textList and nextObjectImage exist before the base class
		// sets up.
		Init();
		base.Start();
	}

	void Update()
	{
		inputEvent.Instance.isMessageNextEvent();
	}

	/// <summary>
	/// Runs after this frame's fades, so the text and the next indicator take the window images'
	/// current alpha. Text is cleared only when the alpha is exactly 0.
	/// </summary>
	void LateUpdate()
	{

		if (imageList.Count > 1)
		{
			textList[0].SetTextAlpha(imageList[0].color.a);


			nextObjectImage.color = new Color(nextObjectImage.color.r, nextObjectImage.color.g, nextObjectImage.color.b, imageList[0].color.a);

			if (imageList[0].color.a == 0f)
			{
				textList[0].SetText("");
			}
		}

		if(imageList.Count > 1)
		{
			textList[1].SetTextAlpha(imageList[1].color.a);

			if (imageList[1].color.a == 0f)
			{
				textList[1].SetText("");
			}

		}
	}

	public float GetMesAlpha()
	{
		return imageList[0].color.a;
	}

	public void SetMesSpeed(string no,string time)
	{
		int index = constValue.GetIntValue(no);

		int speed = constValue.GetIntValue(time);

		// Time is counted in frames at 60 fps, so a value of 3 gives 0.05 seconds per character.
		textinterval = speed / 60.0f;
	}

	public void SetMesPos(string no, string x, string y)
	{
		int index= constValue.GetIntValue(no);

		int posX = constValue.GetIntValue(x);
		int posY = constValue.GetIntValue(y);

	}

	public void SetBackgroundColor(string no,Color color)
	{
		int index = constValue.GetIntValue(no);

		if(index < textList.Count)
		{

			if(!bgColorShow)
			{
				color = new Color(color.r, color.g, color.b, 0);
			}

			textList[index].SetBGColor(color);

		}
	}

	public void SetBackgroundAlpha(string no,string flag)
	{
		int index = constValue.GetIntValue(no);

		int isActivate = constValue.GetIntValue(flag);

		textList[index].SetBGAlpha(isActivate);

		// Only a flag of 1 counts as shown. Any other value hides the background colour in later
		// SetBackgroundColor calls.
		bgColorShow = isActivate == 1;

	}

	public void SetTextColor(string no,Color color)
	{
		int index = constValue.GetIntValue(no);

		if(index < textList.Count)
		{
			textList[index].SetTextColor(color);
		}
	}

	public void SetTextFontSize(string no,string size)
	{
		int index = constValue.GetIntValue(no);

		// The size is scaled and then truncated. For example, 30 with a FontScale of 1.5 gives 45.
		int value = (int)(constValue.GetIntValue(size) * CoordinateDef.FontScale);

		if (index < textList.Count)
		{
			textList[index].SetFontSize(value);
		}
	}

	public void SetTexture(string no,string name)
	{
		int index=constValue.GetIntValue (no );
		SetTexture(index, name);
		// Sizes the next indicator to its sprite's own pixel size and places it at (-120, 120)
		// from its anchor.
		var nextImage = nextObject.GetComponentInChildren<Image>();
		nextImage.rectTransform.sizeDelta = new Vector2(nextImage.sprite.textureRect.width, nextImage.sprite.textureRect.height);
		nextImage.rectTransform.anchoredPosition = new Vector2(-120f, 120f);
	}

	public void EnableName(bool enable)
	{
		imageObjList[1].SetActive(enable);
		// Both activation and alpha are set, because LateUpdate and GetName read the alpha, not
		// the active state.
		if (enable)
			imageList[1].color = new Color(imageList[1].color.r, imageList[1].color.g, imageList[1].color.b, 1);
		else
			imageList[1].color = new Color(imageList[1].color.r, imageList[1].color.g, imageList[1].color.b, 0);
	}

    public void EnableMessage(bool enable)
    {
		imageObjList[0].SetActive(enable);
		if (enable)
            imageList[0].color = new Color(imageList[0].color.r, imageList[0].color.g, imageList[0].color.b, 1);
        else
            imageList[0].color = new Color(imageList[0].color.r, imageList[0].color.g, imageList[0].color.b, 0);
	}

    public Color GetMessageColor()
    {
        return imageList[0].color;
    }

    public void SetName(string name)
	{
        // 改行文字以外は受け取る
        name = name.Replace("\n", "");
        // The name is stored without line breaks so that load can restore it as it was shown.
        userDataUtil.setNowMessageName(name);

        textList[1].SetText(name);
	}

	public void setMessage(string mes)
	{
		textList[0].SetText(mes);
	}

	public void showMessage(string mes,bool keyWait)
	{
		// The full text is stored before the reveal starts, so a save taken mid-reveal still has
		// the whole message.
		userDataUtil.setNowMessageText(mes);
		
		// Cancels a reveal still in progress, so a new message replaces it. The new coroutine sets
		// isEnd to false before its first yield, which means it is false by the time showMessage
		// returns.
		StopAllCoroutines();
		StartCoroutine(showMessageCor(mes,keyWait));



	}

	public bool isMessageEnd()
	{
		return isEnd;
	}

    //--------------------------------
    bool showAll;

	public bool showAllFromLoad;

	IEnumerator showMessageCor(string mes, bool keyWait)
	{
		Init();

		isEnd = false;

		showAll = false;

		// The menu stays blocked until the reveal finishes and the next indicator appears.
		inputEvent.Instance.canOpenMenu = false;
		// 次へ三角のアニメーションを終了
		if (nextObject.activeSelf)
		{
			nextObject.GetComponentInChildren<imageAnimation>().show(false);
			nextObject.SetActive(false);
		}

		textList[0].SetTextColor (userDataUtil.optionSaveData.textColor);

		// Colour tags are copied whole. The opening tag must be exactly 15 characters (as in
		// "<color=#rrggbb>") and the closing tag 8. Any '<' needs at least 7 characters from it to
		// the end of the message.
		// With the keyword colour option off, keywords take the text colour.
		userDataUtil.OptionData option = userDataUtil.optionSaveData;
		// getColorTag gets the text colour scaled to 0–255 per channel, so a red of 1.0 becomes
		// 255.
		string keywordTag = option.changeKeywordColor ? option.keywordColorTag
			: userDataUtil.getColorTag((int)(option.textColor.r * 255), (int)(option.textColor.g * 255), (int)(option.textColor.b * 255));
		// Only the exact tag "<color=#00ffff>" is swapped, so keywords marked in that colour take
		// keywordTag.
		mes = mes.Replace("<color=#00ffff>",keywordTag);

		string showMes = "";
		string set = "";
		bool colorBlock = false;
		string tag = "";

		// Each pass adds one character or one whole tag and then waits textinterval. When showAll
		// is set by the load flag, a zero interval, a jump or a skip input, the next pass shows
		// the whole message and ends the loop by setting k to mes.Length.
		for(int k=0;k<mes.Length;k++)
		{
			if (showAllFromLoad)
			{
				showAll = true;
				showAllFromLoad = false;
			}

			if (textinterval <= 0)
				showAll = true;

			if (scriptPlayer.doJump)
				showAll = true;

			if (!showAll)
			{
				showMes += mes[k].ToString();

				if (mes[k] == '<')
				{
					tag = mes.Substring(k, 7);

					if (tag == "<color=")
					{
						// The continue skips the wait, so a tag never takes up a reveal step of
						// its own.
						for(int a=0;a< 14;a++)
						{
							k++;
							showMes += mes[k].ToString();
						}
						colorBlock = true;
						continue;
					}

					if(tag== "</color")
					{
						for (int a = 0; a < 7; a++)
						{
							k++;
							showMes += mes[k].ToString();
						}

						colorBlock = false;
						continue;
					}
				}


				// Inside a colour block the closing tag is added so the partial string is valid
				// rich text. For example, "<color=#ff0000>ab" is shown as
				// "<color=#ff0000>ab</color>".
				if (colorBlock)
					set = showMes + "</color>";
				else
					set = showMes;
			}
			else
			{
				set = mes;
				k = mes.Length;
			}

			textList[0].SetText(set);
			// During a jump no frame is yielded, so the whole message appears in the same frame.
			if(!scriptPlayer.doJump)
			{
				// Yielding before the timed wait gives each character at least one frame, even
				// when textinterval is shorter than a frame.
				yield return null;

				var wait = textinterval;
				while (wait>0)
				{
					yield return null;
					wait -= Time.deltaTime;
					// Input here sets showAll, so the next pass shows the full text.
					if (inputEvent.Instance.isMessageToEndEvent())
					{
						showAll = true;
						break;
					}
				}

			}


		}

		nextObject.SetActive(true);
		nextObject.GetComponentInChildren<imageAnimation>().show(true);
		inputEvent.Instance.canOpenMenu = true;
		// このシーンの演出がされてしばらくたつと、次のセリフが始まる。
		if (autoPlayFlag)
		{
			// Auto-play waits while voice channel 0 plays, unless the interval is zero. Then,
			// unless skipping, it waits getInterval2 seconds. Input cuts either wait short.
			while(SoundManager.Instance.IsVoicePlaying(0) && textinterval > 0 )
			{
				yield return null;
				if(inputEvent.Instance.isMessageNextEvent())
				{
					break;
				}
			}
			if(!skipPlayFlag)
			{
				yield return null;

				var wait= userDataUtil.getInterval2();

				while(wait>0f)
				{
					yield return null;

					wait -= Time.deltaTime;
					if(inputEvent.Instance.isMessageNextEvent())
					{
						break;
					}
				}

			}

		}
		else if (keyWait)
		{//オートプレイフラグがたっていない場合でも、キー入力の直前でスキップフラグがたてばはやく抜けるのであれば抜けさせる。

			// Waits for the next input. Turning on skip, auto-play or a jump during the wait also
			// ends it.
			while (!inputEvent.Instance.isMessageNextEvent())
			{
				if (skipPlayFlag || autoPlayFlag || scriptPlayer.doJump)
					break;

				yield return null;
			}
		}

		// While the script is paused, isEnd stays false.
		while(scriptPlayer.pause)
		{
			yield return null;
		}

		isEnd = true;
	}
	public string GetName()
	{
        // 名前色のアルファがゼロの場合は名前がないので""を返す
        if (imageList[1].color.a == 0)
        {
            return "";
        }

		return textList[1].getText();
	}

    public void load()
    {
        // Restores the name and text saved by SetName and showMessage. setMessage puts the text in
        // at once, without the reveal.
        SetName(userDataUtil.getNowMessageName());
        setMessage(userDataUtil.getNowMessageText());

        load(2);
	}
}
