/*
 * Builds an ending gallery: one node per row of the static edData table, each marked opened or
 * locked by its album flag, with a preview of the thumbnail and localized title of the selected
 * node. Start fills nodeList and openFlagList in edData order, so an index means the same ending
 * in every list and array here. Start must run before SetSelect or Update, because both index
 * those lists. Arrow keys move the cursor through nextTarget, which skips locked endings.
 * Confirming an opened ending stores its script path in userDataUtil.start_script_name and loads
 * the scriptPlayer scene asynchronously.
 */
using UnityEngine;
using System.Collections.Generic;

public class edlistDialog : MonoBehaviour {

	/// <summary>
	/// Index i refers to edData[i]. SetSelect uses this list to move the highlight between nodes.
	/// </summary>
	List<GameObject> nodeList = new List<GameObject>();
	/// <summary>
	/// Cached flags from Start. nextTarget reads only these, while playScript re-reads the flag
	/// from userDataUtil.
	/// </summary>
	List<bool> openFlagList = new List<bool>();

	/// <summary>
	/// Indexed by EndScriptData.type, so it needs one sprite for each type value used in edData (0
	/// to 2).
	/// </summary>
	public List<Sprite> titlePointSpriteList;
	public GameObject nodePrefab;
	public GameObject nodeGroup;
	public GameObject thumnailObj;
	public GameObject titleObj;
	public GameObject titlePointObj;

    public GameObject rateTextObj;

    public List<Sprite> statusList = new List<Sprite>();

	/// <summary>
	/// Stays false when no ending is opened. Update then ignores arrow keys, because nextTarget
	/// cannot find an opened entry.
	/// </summary>
	bool isAnyRevealed = false;

	/// <summary>
	/// Starts at -1 so the SetSelect(0) call in Start is not cut short by the same-index check.
	/// </summary>
	int selected = -1;

	/// <summary>
	/// One ending. type picks both the locked thumbnail from edHideThumb and the marker sprite from
	/// titlePointSpriteList. titleName is the Japanese title, used when no translated array
	/// applies.
	/// </summary>
	class EndScriptData
	{
		public string fileNameFull;
		public string flagName;
		public int type;
		public string thumbnailName;
		public string titleName;

		public EndScriptData(string _fileNameFull,string _flagName,int _type,string _thumbnailName,string _titleName){
			fileNameFull = _fileNameFull;
			flagName = _flagName;
			type = _type;
			thumbnailName = _thumbnailName;
			titleName = _titleName;
		}

	}
	
	/// <summary>
	/// The order here sets node order and grid position. It must stay index-aligned with
	/// edTitle_us, edTitle_cn and edTitle_tw, since SetSelect reads them with the same index.
	/// </summary>
	static EndScriptData[] edData = new EndScriptData[]{	
		
		new EndScriptData("AS/end_sce/end_01.AS","SSF_END_00",1,"thumb_ed01", "槐夢・夏の終わり"),
		new EndScriptData("AS/end_sce/end_02.AS","SSF_END_01",1,"thumb_ed02", "帰着・夏の終わり"),
		new EndScriptData("AS/end_sce/end_03.AS","SSF_END_02",1,"thumb_ed03", "挫北・夏の終わり"),
		
		new EndScriptData("AS/end_sce/end_04.AS","SSF_END_03",0,"thumb_ed04", "雫"),
		new EndScriptData("AS/end_sce/end_05.AS","SSF_END_04",1,"thumb_ed05", "残夢・夏の終わり"),
		new EndScriptData("AS/end_sce/end_06.AS","SSF_END_05",0,"thumb_ed06", "座礁・難破 "),
		
		new EndScriptData("AS/end_sce/end_07.AS","SSF_END_06",1,"thumb_ed07", "やりたい放題好き放題"),
		new EndScriptData("AS/end_sce/end_08.AS","SSF_END_07",0,"thumb_ed08", "蛇の神の使い"),
		new EndScriptData("AS/end_sce/end_09.AS","SSF_END_08",1,"thumb_ed09", "言霊の継承（１）"),
		
		new EndScriptData("AS/end_sce/end_10.AS","SSF_END_09",0,"thumb_ed10", "言霊の継承（２）"),
		new EndScriptData("AS/end_sce/end_11.AS","SSF_END_10",1,"thumb_ed11", "此岸と彼岸"),
		new EndScriptData("AS/end_sce/end_12.AS","SSF_END_11",2,"thumb_ed12", "彼岸の花をつかまえて"),
		
		new EndScriptData("AS/end_sce/end_13.AS","SSF_END_12",0,"thumb_ed13", "赤い縛め"),
		new EndScriptData("AS/end_sce/end_14.AS","SSF_END_13",0,"thumb_ed14", "二重箱の底で"),
		new EndScriptData("AS/end_sce/end_15.AS","SSF_END_14",2,"thumb_ed15", "光は風に"),
		
		new EndScriptData("AS/end_sce/end_16.AS","SSF_END_15",0,"thumb_ed16", "ラクヨウ"),
		new EndScriptData("AS/end_sce/end_17.AS","SSF_END_16",0,"thumb_ed17", "回帰"),
		new EndScriptData("AS/end_sce/end_18.AS","SSF_END_17",0,"thumb_ed18", "くらやみのまゆ"),
		
		new EndScriptData("AS/end_sce/end_19.AS","SSF_END_18",1,"thumb_ed19", "一片の残花"),
		new EndScriptData("AS/end_sce/end_20.AS","SSF_END_19",0,"thumb_ed20", "赤い絆"),
		new EndScriptData("AS/end_sce/end_21.AS","SSF_END_20",2,"thumb_ed21", "白花の咲く頃に"),
		
		new EndScriptData("AS/end_sce/end_22.AS","SSF_END_21",0,"thumb_ed22", "月の蝕み"),
		new EndScriptData("AS/end_sce/end_23.AS","SSF_END_22",1,"thumb_ed23", "鬼切りの鬼"),
		new EndScriptData("AS/end_sce/end_24.AS","SSF_END_23",0,"thumb_ed24", "凍てる孤月"),
		
		new EndScriptData("AS/end_sce/end_25.AS","SSF_END_24",2,"thumb_ed25", "ついのときまで"),
		new EndScriptData("AS/end_sce/end_26.AS","SSF_END_25",1,"thumb_ed26", "月へ向かう蝶"),
		new EndScriptData("AS/end_sce/end_27.AS","SSF_END_26",1,"thumb_ed27", "満開の花"),
		
		new EndScriptData("AS/end_sce/end_28.AS","SSF_END_27",0,"thumb_ed28", "シマイ"),
		new EndScriptData("AS/end_sce/end_29.AS","SSF_END_28",0,"thumb_ed29", "血海"),
		new EndScriptData("AS/end_sce/end_30.AS","SSF_END_29",1,"thumb_ed30", "途切れた糸・夏の終わりまで"),
		
		new EndScriptData("AS/end_sce/end_31.AS","SSF_END_30",0,"thumb_ed31", "赤い維斗"),
		new EndScriptData("AS/end_sce/end_32.AS","SSF_END_31",2,"thumb_ed32", "爽やかな立ち風")		
	};

	/// <summary>
	/// English titles, read by position for en_us.
	/// </summary>
	static string[] edTitle_us = new string[]{	
		"The dream - The end of summer",
		"The return - The end of summer",
		"Defeat - The end of summer",
		"Droplet of dew",
		"Remnant of a dream - The end of summer",
		"Running aground - Shipwreck ",
		"Do as the heart says",
		"Apostle of the Snake God",
		"Successor of kotodama (1)",
		"Successor of kotodama (2)",
		"The shore over here and the shore over there",
		"Catching Higanbana",
		"The crimson shackle",
		"At the bottom of the double-layered box",
		"Becoming the wind",
		"Falling leaves",
		"Coming back",
		"Cocoon of darkness",
		"The petal that remains",
		"Bondage of blood",
		"When white flowers bloom",
		"The lunar eclipse",
		"Demon of demon slayer",
		"The dying moon",
		"Till that moment comes",
		"Moon-bound butterflies",
		"Flowers in full bloom",
		"The end",
		"Sea of blood",
		"The broken string - till the end of summer",
		"Crimson Big Dipper ",
		"Refreshing wind that caresses"		
	};
	
	/// <summary>
	/// Simplified Chinese titles, read by position for zh_cn.
	/// </summary>
	static string[] edTitle_cn = new string[]{	
		"槐梦・夏日尾声",
		"回归・夏日尾声",
		"败北・夏日尾声",
		"露滴",
		"遗梦・夏日尾声",
		"触礁・遇难 ",
		"随心所欲从心而动",
		"蛇神的使徒",
		"继承言灵 (1)",
		"继承言灵 (2)",
		"此岸与彼岸",
		"抓住彼岸花",
		"血色缚锁",
		"二重套盒之底",
		"光明成风",
		"落叶",
		"回归",
		"黑暗之茧",
		"一瓣残花",
		"血色羁绊",
		"白花绽放之时",
		"月蚀",
		"斩鬼之鬼",
		"冰逝孤月",
		"直到那一刻来临为止",
		"飞往月亮的蝴蝶",
		"盛开的花朵",
		"终结",
		"血海",
		"断绝的线・至夏日尾声为止",
		"血色北斗",
		"吹拂的清爽之风"		
	};
	
	/// <summary>
	/// Traditional Chinese titles, read by position for zh_tw.
	/// </summary>
	static string[] edTitle_tw = new string[]{	
		"槐夢・夏日尾聲",
		"回歸・夏日尾聲",
		"敗北・夏日尾聲",
		"露滴",
		"遺夢・夏日尾聲",
		"觸礁・遇難 ",
		"隨心所欲任心而行",
		"蛇神的使徒",
		"繼承言靈 (1)",
		"繼承言靈 (2)",
		"此岸與彼岸",
		"抓住彼岸花",
		"血色縛鎖",
		"二重套盒之底",
		"光明成風",
		"落葉",
		"回歸",
		"黑暗之繭",
		"一瓣殘花",
		"血色羈絆",
		"白花綻放之時",
		"月蝕",
		"斬鬼之鬼",
		"冰逝孤月",
		"直到那一刻來臨為止",
		"飛往月亮的蝴蝶",
		"盛開的花朵",
		"終結",
		"血海",
		"斷絕的線・至夏日尾聲為止",
		"血色北斗",
		"吹拂的清爽之風"		
	};
	
	/// <summary>
	/// Sprite names shown for locked endings, indexed by type, so type must stay in 0..2.
	/// </summary>
	static string[] edHideThumb = new string[]{
		"thumb_chou3",
		"thumb_chou1",
		"thumb_chou2",
	};
	/// <summary>
	/// Static, so the opened count can be read without this dialog in the scene. It counts the same
	/// way Start does.
	/// </summary>
	public static int OpenedEndCount()
	{
		int openedCount = 0;
		for(int i=0;i<edData.Length;i++){
			bool opened = userDataUtil.checkEndingAlbumFlag(edData[i].flagName);
			if (opened == true)
			{
				openedCount += 1;
			}
		}
		return openedCount;
	}

	void Start () {
		int openedCount = 0;
		
		nodeList.Clear();
		openFlagList.Clear();
		for(int i=0;i<edData.Length;i++){
			// Each node gets its type and open state, so it can draw itself locked or opened.
			GameObject obj = Instantiate(nodePrefab);
			bool openFlag = userDataUtil.checkEndingAlbumFlag(edData[i].flagName);
			openFlagList.Add(openFlag);
			if(openFlag){
				openedCount++;
				isAnyRevealed = true;
			}
		
			obj.GetComponent<scriptSelectNode>().Setup(edData[i].type,openFlag);
			obj.transform.SetParent(nodeGroup.transform);
			// SetParent keeps world scale by default, so local scale is reset to one to match the
			// group's layout.
			obj.transform.localScale = Vector2.one; 
			nodeList.Add(obj);
			// Registering in ButtonGroup makes its hover and click callbacks report the same index
			// as edData.
			nodeGroup.GetComponent<ButtonGroup>().buttonList.Add(obj);
		}
		// Mouse hover moves the selection and a click tries to play, both with the button index.
		nodeGroup.GetComponent<ButtonGroup>().SetMouseOnCallBack(SetSelect);
		nodeGroup.GetComponent<ButtonGroup>().SetClickCallBack(playScript);
        rateTextObj.GetComponent<UnityEngine.UI.Text>().text =  openedCount.ToString() + "　" + edData.Length.ToString();

		// Selects the first node even if it is locked. playScript refuses locked entries later.
		SetSelect(0);
	}
	void SetSelect(int index){
		// Repeated hover events on the same node neither replay the cursor sound nor redraw.
		if(selected == index) return;	
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR); 
		selected = index;
		thumnailObj.SetActive(true);
		if(index >= 0){
			// Locked endings show the type's placeholder thumbnail and a blank title.
			if(!openFlagList[index]){
				thumnailObj.GetComponent<UnityEngine.UI.Image>().sprite = assetLoader.getSprite(edHideThumb[edData[selected].type]);										             
				titleObj.GetComponent<UnityEngine.UI.Text>().text = "";
			}else{
				thumnailObj.GetComponent<UnityEngine.UI.Image>().sprite = assetLoader.getSprite(edData[selected].thumbnailName);										             
				string titleName = edData[selected].titleName;
				// Any language other than the three handled keeps the Japanese title from edData.
				switch((LocalizedAssetMgr.eLanguage)SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow())
				{
					case LocalizedAssetMgr.eLanguage.en_us:
						titleName = edTitle_us[selected];
						break;
					case LocalizedAssetMgr.eLanguage.zh_cn:
						titleName = edTitle_cn[selected];
						break;
					case LocalizedAssetMgr.eLanguage.zh_tw:
						titleName = edTitle_tw[selected];
						break;
				}
				titleObj.GetComponent<UnityEngine.UI.Text>().text = titleName;
			}
			// The marker sprite follows type whether the ending is locked or not.
			titlePointObj.GetComponent<UnityEngine.UI.Image>().sprite = titlePointSpriteList[edData[selected].type];
		}
		//ALL off
		for(int i=0;i<nodeList.Count;i++){
			// Clears every node's highlight before setting the current one, so exactly one stays
			// lit.
			nodeList[i].GetComponent<scriptSelectNode>().SetSelect(false);
		}
		//current on
		nodeList[selected].GetComponent<scriptSelectNode>().SetSelect(true);
		// Keeps ButtonGroup's own selection in step with keyboard moves.
		nodeGroup.GetComponent<ButtonGroup>().SetSelect(selected);
	}
	
	/// <summary>
	/// Moves by shift (±1 for columns, ±8 for rows) and lands on an opened ending. An out-of-range
	/// step wraps to the far end instead of by modulo: from 3 with -8 it goes to 31 of 32, and from
	/// 30 with +8 it goes to 0. From a locked landing, it scans in the shift's direction, wrapping
	/// once: with flags [T,F,F,T], 0 with +1 checks 1, 2, then 3 and returns 3. If nothing is
	/// opened, it returns the wrapped target unchanged.
	/// </summary>
	int nextTarget(int shift){
		int currentTarget = selected;
		currentTarget += shift;
		if(currentTarget<0){
			currentTarget = openFlagList.Count-1;
		}else if(currentTarget >= openFlagList.Count){
			currentTarget = 0;
		}
		
		if(!openFlagList[currentTarget]){
			int dirFlag = 1;
			if(shift<0){
				dirFlag = -1;
			}
			for(int i=0;i<openFlagList.Count;i++){
				int candidate = currentTarget + i*dirFlag;
				// i is below Count, so one addition or subtraction of Count is enough to wrap.
				if(candidate<0){
					candidate+= openFlagList.Count;
				}else if(candidate >= openFlagList.Count){
					candidate -= openFlagList.Count;
				}
				if(openFlagList[candidate]){
					currentTarget = candidate;
					break;
				}
			}
		}
		return currentTarget;
	}
	void Update () {
		// Left/right and up/down are checked separately, so one frame can apply both moves.
		if(isAnyRevealed){
			if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)){
				int next = nextTarget(-1);
				SetSelect(next);
			}else if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)){
				int next = nextTarget(1);
				SetSelect(next);
			}
			if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP)){
				int next = nextTarget(-8);
				SetSelect(next);
			}else if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN)){
				int next = nextTarget(8);
				SetSelect(next);
			}		
		}
		
		// Enter, Esc and Space work even with nothing opened. Enter then stops at playScript's
		// flag check.
		if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER)){			
			clickEnter();
		}else if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC)){			
			clickEsc();				
		}else if(SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_SPACE)){
			clickSpace();				
		}
	}
	
	
	void playScript(int index){
		if(index < 0)return;
		// Re-checks the saved flag, so a locked entry, such as the first selection in Start, never
		// plays.
		if(!userDataUtil.checkEndingAlbumFlag(edData[index].flagName))return;
		



		SingletonMonoBehaviour<SoundManager>.Instance.StopAllSound();
		
		// Japanese script folder unless a handled language applies. For en_us, index 0 gives
		// "SCRIPT/AS_en_us/AS/end_sce/end_01.AS".
		string langDir = "AS_ja_jp/";
		switch((LocalizedAssetMgr.eLanguage)SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow())
		{
			case LocalizedAssetMgr.eLanguage.en_us:
				langDir = "AS_en_us/";
				break;
			case LocalizedAssetMgr.eLanguage.zh_cn:
				langDir = "AS_zh_cn/";
				break;
			case LocalizedAssetMgr.eLanguage.zh_tw:
				langDir = "AS_zh_tw/";
				break;
		}
		userDataUtil.start_script_name = "SCRIPT/" + langDir + edData[index].fileNameFull;
		LoadScriptPlayerAsync();
	}
	
	private void LoadScriptPlayerAsync()
	{
		// Input stop, loading UI and CPU boost are undone in OnSceneScriptPlayerLoaded, so the
		// handler is subscribed before the load starts.
		inputEvent.stopUpdate = true;
		SingletonMonoBehaviour<OnLoadingUI>.Instance.Activate();
		SingletonMonoBehaviour<NS_CpuBoost>.Instance.ActivateFastLoad();
		//シーン遷移後に実行されるハンドラを登録
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneScriptPlayerLoaded;
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("scriptPlayer");
		Debug.Log("Spec_Per ED再生遷移開始：" + string.Format("{0:yyyy/MM/dd H:mm:ss}",  System.DateTime.Now));
	}
	private void OnSceneScriptPlayerLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		// Reverses each setting from LoadScriptPlayerAsync and unsubscribes, so the handler runs
		// only for the first scene load that follows.
		inputEvent.stopUpdate = false;
		SingletonMonoBehaviour<OnLoadingUI>.Instance.Deactivate();
		SingletonMonoBehaviour<NS_CpuBoost>.Instance.RestoreToNormal();
		//シーン遷移後のハンドラを破棄
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneScriptPlayerLoaded;
		Debug.Log("Spec_Per ED再生遷移終了：" + string.Format("{0:yyyy/MM/dd H:mm:ss}",  System.DateTime.Now));
	}
	
	public void clickEnter(){ 
		// The click sound plays even when the selected ending is locked and nothing starts.
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK); 
		playScript(selected); 			
	}
	public void clickEsc(){ 
		// Adds the cancel sound, then leaves through clickSpace, which plays no sound of its own.
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL); 			
		clickSpace();
	}
	public void clickSpace(){    
			UnityEngine.SceneManagement.SceneManager.LoadScene("Title");   
	}

}
