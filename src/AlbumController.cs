/*
 * Runs the album scene: a character picker beside a scrolling thumbnail grid of that character's
 * album groups, where opening a group lists its pictures and opening a picture starts the CG
 * viewer or a movie. The step field drives everything: Update polls the viewer and movie player to
 * return to the group list, and inputWork routes keys, wheel and mouse to clickEnter, clickEsc,
 * cursor moves or character switching according to step. SetAlbumStep1 and SetAlbumStep2 rebuild
 * albumThumList from AlbumTable, and ChangeListEffect then shows it, restores the cursor and sets
 * the scroll one frame later. SetSelect and checkScrollIfNeed keep the cursor and scroll in step
 * through the shared fields selectedItem, selectedItemMax and scrollStepFix. A chara/sound menu
 * branches to a character setting panel or the music room, and EndCharaSound returns from both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// アルバムビューアコントローラ
/// </summary>
public class AlbumController : MonoBehaviour
{
	/// <summary>
	/// Order matters: step &lt;= GROUP_ALBUM is used to mean the list screens (START, CHARA_ALBUM,
	/// GROUP_ALBUM) and step &lt;= CHARA_ALBUM the top character list, so inserting values before
	/// VIEWER would change those checks.
	/// </summary>
	enum STEP : int
	{
		START,
		CHARA_ALBUM,
		GROUP_ALBUM,
		VIEWER,
		MOVIE,
		CHARA_SOUND_SELECT,
		CHARA_SETTING,
		SOUND_SETTING
	}

	private readonly float DefaultCharaPosX = -320;
	private readonly float StartCharaPosX = -420;
	private readonly float SettingCharaPosX;

	public GameObject main_parts;
	public GameObject chara_setting_parts;
	public GameObject chara_sound_selectorObj;
	public GameObject chara_selectorObj;
	public GameObject sound_selectorObj;
	public GameObject albumPrefab;
	public GameObject albumRoot;
	public List<GameObject> charaSelectorObjList;
	public GameObject charaNamePlate;
	public GameObject bgmPlayer;
	public GameObject charaSoundButtonObj;
	public GameObject cgViewerObj;

	public GameObject scrollUpButtonObj;
	public GameObject scrollDownButtonObj;

	List<AlbumBlock> albumThumList = new List<AlbumBlock>();

	public GameObject movieControllerObj;
	movieController m_movieController;

	public GameObject rateTextPart;
	public GameObject rateTextAll;

	public GameObject infobarObj;

	/// <summary>
	/// Grid shape: LineX thumbnails per row and PageY rows visible at once; item n sits on row n /
	/// LineX, e.g. item 7 is on row 2.
	/// </summary>
	readonly int LineX = 3;
	readonly int PageY = 3;
	float charaAlbumScrollPosNor = -1f;
	/// <summary>
	/// Last scroll position seen by checkScrollIfNeed, used to stop its repeat once the position no
	/// longer changes.
	/// </summary>
	float charaAlbumScrollPosOld = -1f;
	/// <summary>
	/// Normalized scroll distance of one row, set by CalcScrollStepFix; 0 when every row fits
	/// without scrolling.
	/// </summary>
	float scrollStepFix = 0f;

	/// <summary>
	/// 0 selects character settings and 1 the music room in the chara/sound menu.
	/// </summary>
	int selectedCharaSound = 0;
	int selectedChara = 0;
	int selectedGroup = 0;
	int selectedPic = 0;
	/// <summary>
	/// Cursor in the current list: a group index on the character list and a picture index inside a
	/// group; selectedItemMax is that list's item count.
	/// </summary>
	int selectedItem = 0;
	int selectedItemMax = 0;

	STEP step = STEP.START;

	/// <summary>
	/// Indexed by character index for checkStandCharaFlag; index 0 has no flag.
	/// </summary>
	string[] CharaStandFlag = new string[]{
		"",
		"SSF_ALB_ST_YASUMI",
		"SSF_ALB_ST_MIGIWA",
		"SSF_ALB_ST_NAMI",
		"SSF_ALB_ST_KAYA",
		"SSF_ALB_ST_KOHAKU",
		"SSF_ALB_ST_HANAKO",
		"SSF_ALB_ST_MOMOKO",
		"SSF_ALB_ST_AYASIRO",
		"SSF_ALB_ST_YUUKAI",
		"SSF_ALB_ST_ROURYUU"
	};

	float[] fixAlphaTable = new float[]{
		-0.0f, -0.05f, -0.1f, -0.15f,
		-0.05f, -0.1f, -0.15f, -0.2f,
		-0.1f, -0.15f, -0.2f, -0.25f,
		-0.15f, -0.2f, -0.25f, -0.3f
	};

	public GameObject scrollObj;
	UnityEngine.UI.ScrollRect scroll;
	/// <summary>
	/// Top row of the character's group list, saved before leaving it and restored when
	/// ChangeListEffect runs with 0.
	/// </summary>
	int scrollTemp = 0;
	/// <summary>
	/// While true, list input, scroll changes and Enter/Esc handling are ignored.
	/// </summary>
	bool inputWait = false;
	bool isEnteredViewer = false;
	public GameObject charaMain;

	void Start()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(SoundManager.CHANNEL_NUM.CH_0, "BGM08", true, 1f);
        SystemSoundPlayer.playSystemVoice(80);

		//ボタンコールバック
		for (int i = 0; i < charaSelectorObjList.Count; i++) {
			var button = charaSelectorObjList[i].GetComponent<UnityEngine.UI.Button> ();
			Image image = charaSelectorObjList [i].GetComponent<Image> ();
			// Copies the loop index so each listener keeps its own value; a lambda capturing i
			// would see the loop's final value.
			int listIndex = i;
			// Only the first selector starts opaque; SetCharaAlbum below sets the real highlight.
			if (i != 0) {
				image.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			}
			button.onClick.AddListener (() => { this.SetCharaAlbum (listIndex); });
		}

		scroll = scrollObj.GetComponent<UnityEngine.UI.ScrollRect>();

		scrollUpButtonObj.transform.DOLocalMoveY(350,0.4f).SetLoops(-1).SetDelay(0.1f).SetEase(Ease.InCirc);
		scrollDownButtonObj.transform.DOLocalMoveY(-350,0.4f).SetLoops(-1).SetDelay(0.1f).SetEase(Ease.InCirc);

		selectedItem = userDataUtil.selectedMenuItem;

		m_movieController = movieControllerObj.GetComponent<movieController>();

		// Overall completion counts every group of every character, treating a group as unlocked
		// when AlbumBlock.check accepts its first entry; e.g. 45 of 60 shows "75", with no
		// decimals.
		int value = 0;
		int valueMax = 0;
		for (int i = 0; i < AlbumTable.CharaMax; i++) {
			foreach (string[] album in AlbumTable.getAlbumList (i)) {
				if (AlbumBlock.check (album [0])) {
					value++;
				}
				valueMax++;
			}
		}

		float rate = value * 100f / valueMax;
		rateTextAll.GetComponent<Text>().text = rate.ToString("0");

		infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.ALBUM_INFO_MESSAGE_1);

		// Reopens the character last viewed, which SetCharaAlbum stores in optionSaveData.
		SetCharaAlbum(userDataUtil.optionSaveData.AlbumChara);

		//デバッグ用
		SingletonMonoBehaviour<dbg_ReadedScriptAndFlag>.Instance.dbgClearFlag();
		// Debug output: clears the debug flags and lists each SystemDataTable key on its own line.
		string str = "";
		foreach (string key in userDataUtil.SystemDataTable.Keys)
		{
			str += key + "\n";
		}
		SingletonMonoBehaviour<dbg_ReadedScriptAndFlag>.Instance.AddText(str);
	}

	/// <summary>
	/// Highlights selector index and clears the rest, takes the name plate from the current
	/// language's list (Japanese for any other language), shows the character with a random face
	/// from AlbumTable and slides it in, then rebuilds the list at the first group. Each
	/// namePicList must hold an entry for every index passed here.
	/// </summary>
	void SetCharaAlbum(int index)
	{
		userDataUtil.optionSaveData.AlbumChara = index;

		//スクロールリスト用ボタンカラー設定
		for (int i = 0; i < charaSelectorObjList.Count; i++) {
			Image image = charaSelectorObjList [i].GetComponent<Image>();
			if (i != index) {
				image.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			} else {
				image.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
		Sprite sprite = namePicList_jp[index];
		var lang = (LocalizedAssetMgr.eLanguage)SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow();
		switch (lang) {
			case LocalizedAssetMgr.eLanguage.en_us:
				sprite = namePicList_us[index];
				break;
			case LocalizedAssetMgr.eLanguage.zh_cn:
				sprite = namePicList_cn[index];
				break;
			case LocalizedAssetMgr.eLanguage.zh_tw:
				sprite = namePicList_tw[index];
				break;
			default:
				break;
		}
		charaNamePlate.GetComponent<Image>().sprite = sprite;

		charaMain.SetActive(true);
		string setting = AlbumTable.getCharaRandom(index);
		charaMain.GetComponent<charaSingleController>().SetFace(setting);

		string name = charaMain.GetComponent<charaSingleController>().GetAssetNameNow();
		// When the character controller reports an asset name, that asset is unloaded through
		// assetLoader.
		if (name != "") {
			assetLoader.UnloadSpecific(name);
		}
		ChangeCharaEffect();
		// The group cursor restarts at the first group whenever a character is set.
		selectedGroup = 0;
		SetAlbumStep1(index);
	}

	void CalcScrollStepFix()
	{
		// Turns the item count into the scroll step of one row: hidden rows = ceil(items / LineX)
		// - PageY, step = 1 / hidden rows. E.g. 14 items make 5 rows, 2 hidden, step 0.5; 9 items
		// make 3 rows, none hidden, step 0.
		int lx = selectedItemMax / LineX;
		if (selectedItemMax % LineX > 0) lx++;
		lx -= PageY;
		if (lx <= 0) {
			lx = 0;
			scrollStepFix = 0f;
		} else {
			scrollStepFix = 1f / lx;
		}
	}

	bool isAlbumInput()
	{
		// True only on the list screens while inputWait is false; thumbnail clicks and the
		// chara/sound button rely on it.
		if (step <= STEP.GROUP_ALBUM) {
			if (!inputWait) {
				return true;
			}
		}
		return false;
	}

	void SetAlbumStep1(int index)
	{
		var list = AlbumTable.getAlbumList (index);

		// The list stays hidden and each new thumbnail transparent until ChangeListEffect reveals
		// them.
		scrollObj.SetActive (false);

		foreach (Transform child in albumRoot.transform) {
			Destroy(child.gameObject);
		}
		albumThumList.Clear();

        int value = 0;
		for (int i = 0; i < list.Length; i++) {
			GameObject itemObj = Instantiate (albumPrefab);
			AlbumBlock albumblock = itemObj.GetComponent<AlbumBlock>();
			albumblock.GetComponent<CanvasGroup>().alpha = 0.0f;
			int groupIndex = i;
			// A group with more than one entry is marked as a set; Setup's result counts unlocked
			// groups toward this character's percentage.
			if (albumblock.Setup (list [i][0], (list [i].Length > 1),
				() => {
					if(isAlbumInput()){
						selectedPic = 0;
						SetAlbumStep2(index,groupIndex);
					}
				})) {
				value++;
			}

			itemObj.transform.SetParent(albumRoot.transform);
			itemObj.transform.localScale = Vector2.one;

			albumThumList.Add (albumblock);
		}
		// The saved row survives only when the same character's list is rebuilt, such as on return
		// from a group; switching characters starts at the top.
		if (selectedChara != index) {
			scrollTemp = 0;
		}
		selectedChara = index;
		// The cursor returns to the group last opened, which is 0 right after a character switch.
		selectedItem = selectedGroup;
		selectedItemMax = list.Length;
		CalcScrollStepFix ();
		int temp = selectedGroup / PageY;
		float fix = 1f - (temp * scrollStepFix);
		step = STEP.CHARA_ALBUM;

		float rate = value * 100f / list.Length;
		rateTextPart.GetComponent<Text>().text = rate.ToString("0");

		StartCoroutine (ChangeListEffect(selectedItem,fix,0));
	}

	/// <summary>
	/// アルバムセットアップ
	/// </summary>
	void SetAlbumStep2(int charaIndex,int groupIndex,bool back = false)
	{
		// back is true when returning from the viewer or a movie. BGM08 is restarted on every
		// call, which brings the music back after a movie stopped it.
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(SoundManager.CHANNEL_NUM.CH_0, "BGM08", true, 1f);
		selectedGroup = groupIndex;
		var list = AlbumTable.getAlbumList (charaIndex);
		// A one-picture group has no screen of its own: it opens the viewer directly, and on
		// return goes straight back to the character list.
		if (list [groupIndex].Length == 1) {
			if (back) {
				SetAlbumStep1(charaIndex);
				return;
			}
			// Saves the current top row so the character list can be restored, e.g. position 0.5
			// with step 0.5 gives row 1.
			scrollTemp = (int)Mathf.Round ((1.0f - scroll.verticalNormalizedPosition) / scrollStepFix);
			ShowCGView (charaIndex, groupIndex, 0);
		} else {
			scrollObj.SetActive (false);

			// Back from the viewer, the character list's saved row is kept.
			if (!back)
				scrollTemp = (int)Mathf.Round ((1.0f - scroll.verticalNormalizedPosition) / scrollStepFix);
			foreach (Transform child in albumRoot.transform) {
				Destroy (child.gameObject);
			}
			albumThumList.Clear();

			for (int i = 0; i < list [groupIndex].Length; i++) {
				GameObject itemObj = Instantiate (albumPrefab);
				AlbumBlock albumblock = itemObj.GetComponent<AlbumBlock>();
				albumblock.GetComponent<CanvasGroup>().alpha = 0.0f;
				int picIndex = i;
				albumblock.Setup (list [groupIndex] [i], false, () => {
						if(isAlbumInput()){
							ShowCGView (charaIndex, groupIndex, picIndex);
						}
					}
				);
				
				itemObj.transform.SetParent (albumRoot.transform);
				itemObj.transform.localScale = Vector2.one;

				albumThumList.Add (albumblock);
			}
			// The cursor starts on the picture last opened here, while the list always opens
			// scrolled to the top (ChangeListEffect with 1).
			selectedItem = selectedPic;
			selectedItemMax = list [groupIndex].Length;
			CalcScrollStepFix ();
			int temp = selectedPic / LineX;
			float fix = 1f - (temp * scrollStepFix);
			step = STEP.GROUP_ALBUM;
			StartCoroutine (ChangeListEffect(selectedItem,fix,1));
		}
	}

	/// <summary>
	/// CGビューアーを表示
	/// </summary>
	void ShowCGView(int charaIndex,int setId,int cgId)
	{
		// Recorded so the cursor comes back to this picture after viewing.
		selectedPic = cgId;
		string name = AlbumTable.getAlbumList(charaIndex)[setId][cgId];

        if (!userDataUtil.checkAlbumFlag(name))
        {
            //未解放のアイテムは表示しない
            return;
        }

		//ムービーの場合はムービー再生へ
		if (name.Contains ("MOV")) {
			// Thumbnails are removed during playback; SetAlbumStep2 recreates them when the movie
			// ends.
			foreach (Transform child in albumRoot.transform) {
				Destroy (child.gameObject);
			}
            albumThumList.Clear();

			//かならず再生終了できる
			inputEvent.cannotSkipMovie = false;

			name = name.ToUpper();

			// BGM stays stopped during the movie until SetAlbumStep2 restarts it.
			SingletonMonoBehaviour<SoundManager>.Instance.StopBGM(SoundManager.CHANNEL_NUM.CH_0);

			m_movieController.play (name, false);
			step = STEP.MOVIE;
			return;
		}

		// The viewer hands control back by deactivating cgViewerObj, which Update detects.
		cgViewerObj.SetActive (true);
		cgViewerObj.GetComponent<AlbumViewer> ().Setup (charaIndex,setId,cgId);
		step = STEP.VIEWER;

	}

	void Update()
	{
		//上下矢印の表示
		if(scroll.verticalNormalizedPosition < 1.0f){
			scrollUpButtonObj.SetActive(true);
		}
		else{
			scrollUpButtonObj.SetActive(false);
		}

		if(scroll.verticalNormalizedPosition > 0.0f){
			scrollDownButtonObj.SetActive(true);
		}
		else{
			scrollDownButtonObj.SetActive(false);
		}

		// Return from the viewer or a movie is polled each frame; SetAlbumStep2 moves step out of
		// VIEWER or MOVIE, so the return happens once.
		if(step == STEP.VIEWER && !cgViewerObj.activeSelf){
			SetAlbumStep2(selectedChara,selectedGroup,true);
		}

		if(step == STEP.MOVIE && !m_movieController.isPlaying()){
			SetAlbumStep2(selectedChara,selectedGroup,true);
		}

		inputWork();
	}

	/// <summary>
	/// 入力処理（マウスと十時キー）
	/// </summary>
	void inputWork()
	{
		if(inputWait){
			return;
		}
		for (int i = 0; i < charaSelectorObjList.Count; i++) {
			Image image = charaSelectorObjList [i].GetComponent<Image>();
			bool isHover = SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(charaSelectorObjList[i].gameObject, null);
			// The selected character keeps its full highlight; the others turn grey only while the
			// mouse is over them.
			if (i != selectedChara) {
				if (isHover) {
					image.color = new Color (0.6f, 0.6f, 0.6f, 1.0f);
				} else {
					image.color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				}
			}
		}

		bool pushUp = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP);
		bool pushDown = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN);
		bool pushLeft = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT);
		bool pushRight = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT);
		bool pushEnter = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER);
		bool pushEsc = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC);
		bool pushSpace = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_SPACE);

		// Control keys or gamepad shoulder buttons switch characters.
		bool pushPrevChara = Input.GetKeyDown(KeyCode.LeftControl) || SingletonMonoBehaviour<PCGamepadInput>.Instance.IsLeftShoulderTrig();
		bool pushNextChara = Input.GetKeyDown(KeyCode.RightControl) || SingletonMonoBehaviour<PCGamepadInput>.Instance.IsRightShoulderTrig();

		bool wheelUp = SingletonMonoBehaviour<inputEvent>.Instance.isMouseWheelUp();
		bool wheelDown = SingletonMonoBehaviour<inputEvent>.Instance.isMouseWheelDown();

		// With two options, any direction flips the choice between 0 and 1.
		if(step == STEP.CHARA_SOUND_SELECT && (pushUp || pushDown || pushLeft || pushRight)){
			SetCharaSoundSelect(1 - selectedCharaSound);
		}

		// Only one of Enter, Esc and Space is handled per frame, Enter first.
		if(pushEnter){
			clickEnter();
		}
		else if(pushEsc){
			clickEsc();
		}
		else if(pushSpace){
			clickSpace();
		}

		// Checked after the buttons above, so a step change made by clickEnter or clickEsc this
		// frame already applies.
		if(step <= STEP.GROUP_ALBUM){
			//スクロール系
			if(wheelUp){
				moveScrollWithSelect(true);
			}
			else if(wheelDown){
				moveScrollWithSelect(false);
			}

			//アイテム選択
			if(pushUp){
				selectedItem -= LineX;
				SetSelect();
				SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
			}
			else if(pushDown){
				selectedItem += LineX;
				SetSelect();
				SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
			}
			if(pushLeft){
				selectedItem --;
				SetSelect();
				SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
			}
			else if(pushRight){
				selectedItem ++;
				SetSelect();
				SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
			}

			//キャラ選択
			if (pushNextChara) {
				nextChara ();
				selectedItem = 0;
				SetSelect ();
			} else if (pushPrevChara) {
				prevChara ();
				selectedItem = 0;
				SetSelect ();	
			}


			//マウス選択
			if(isMouseInScrollArea()){
				SetSelect(true);
			}
		}
	}

	/// <summary>
	/// キャラ選択カーソルを前に送る
	/// </summary>
	public void prevChara(){
		selectedChara--;
		// Wraps through the AlbumTable characters, so going back from 0 lands on the last one.
		if (selectedChara < 0) {
			// Wraps through the AlbumTable characters only, whatever the length of
			// charaSelectorObjList.
			selectedChara = AlbumTable.CharaMax - 1;
		}
		SetCharaAlbum (selectedChara);
	}

	/// <summary>
	/// キャラ選択カーソルを後ろに送る
	/// </summary>
	public void nextChara(){
		selectedChara++;
		if (selectedChara > AlbumTable.CharaMax - 1) {
			selectedChara = 0;
		}
		SetCharaAlbum (selectedChara);
	}

	/// <summary>
	/// スクロールボタン押下での処理
	/// </summary>
	public void moveScrollWithSelect(bool up)
	{
		// Moves the scroll and the cursor by one row each, then clamps the position to 0..1;
		// SetSelect's scroll check runs before the clamp.
		if (up) {
			scroll.verticalNormalizedPosition = scroll.verticalNormalizedPosition + scrollStepFix;
			selectedItem -= LineX;
			SetSelect();
		} else {
			scroll.verticalNormalizedPosition = scroll.verticalNormalizedPosition - scrollStepFix;
			selectedItem += LineX;
			SetSelect();
		}
		if (scroll.verticalNormalizedPosition > 1f) {
			scroll.verticalNormalizedPosition = 1.0f;
		}
		if (scroll.verticalNormalizedPosition < 0f) {
			scroll.verticalNormalizedPosition = 0f;
		}
	}


	void setScroll(int targetLine)
	{
		if(inputWait){
			return;
		}
		// Row r maps to position 1 - r * step, e.g. row 2 at step 0.25 gives 0.5.
		scroll.verticalNormalizedPosition = 1.0f - (targetLine * scrollStepFix);

		checkScrollIfNeed();
	}

	/// <summary>
	/// スクロール位置の調整
	/// </summary>
	void checkScrollIfNeed()
	{
		if(inputWait)return;
		int topRow = (int)Mathf.Round((1.0f - scroll.verticalNormalizedPosition) / scrollStepFix);
		int selectedRow = selectedItem / LineX;

		// A cursor above the visible rows scrolls so its row becomes the top row.
		if(selectedRow < topRow){
			scroll.verticalNormalizedPosition = 1.0f - (selectedRow * scrollStepFix);
		}else if(selectedRow >= topRow + PageY){
			scroll.verticalNormalizedPosition = 1.0f - (topRow+1) * scrollStepFix;
		}
		
		// Repeats while the position keeps changing, one row per pass: with step 0.5, top row 0
		// and cursor row 4, the passes go to top rows 1 and 2, then stop.
		if (charaAlbumScrollPosOld != scroll.verticalNormalizedPosition) {
			charaAlbumScrollPosOld = scroll.verticalNormalizedPosition;
			checkScrollIfNeed ();
		}
		
	}
	
	bool checkStandCharaFlag(int index)
	{
		// Index 0 and indexes past the table give false; otherwise the character's bit under
		// SSF_FLAG_BEGIN decides, forced true by the openChara option.
		if(index == 0 || index >= CharaStandFlag.Length){
			return false;
		}
		var flag = userDataUtil.checkValue("SSF_FLAG_BEGIN","bitset",CharaStandFlag[index]);
		if(userDataUtil.optionSaveData.openChara){
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// エスケープキーが押された場合の処理
	/// </summary>
	public void clickEsc(){
		if(inputWait){
			return;
		}
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
		// By step: the top list leaves for Title, a group returns to the character list, the
		// viewer or a movie closes back to the group, and the menus and panels close through
		// EndCharaSound(true), which reverts character settings.
		if(step <= STEP.CHARA_ALBUM)
			SceneManager.LoadScene("Title");
		else if(step == STEP.GROUP_ALBUM)
			SetAlbumStep1(selectedChara);
		else if(step == STEP.VIEWER){
			cgViewerObj.SetActive(false);
			SetAlbumStep2(selectedChara,selectedGroup,true);
		}
		else if(step == STEP.MOVIE){
			m_movieController.stop();
			SetAlbumStep2(selectedChara,selectedGroup,true);
		}
		else
			EndCharaSound(true);
	}
	
	/// <summary>
	/// スペースキーが押された場合の処理
	/// </summary>
	public void clickSpace()
	{
		// Leaves for the title from any step, without the inputWait check.
		SceneManager.LoadScene("Title");
	}

	/// <summary>
	/// Enterキーが押された場合の処理
	/// </summary>
	public void clickEnter(){
		if(inputWait){
			return;
		}
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		// selectedItem is a group index on the character list and a picture index in a group; in
		// the viewer Enter advances a picture, and in SOUND_SETTING it does nothing.
		if (step <= STEP.CHARA_ALBUM)
			SetAlbumStep2(selectedChara,selectedItem);
		else if(step == STEP.GROUP_ALBUM)
			ShowCGView(selectedChara,selectedGroup,selectedItem);
		else if(step == STEP.VIEWER)
			cgViewerObj.GetComponent<AlbumViewer>().ShowNext();
		else if(step == STEP.MOVIE){
			m_movieController.stop();
			SetAlbumStep2(selectedChara,selectedGroup,true);
		}
		else if(step == STEP.CHARA_SOUND_SELECT)
			StartCharaSound(selectedCharaSound);
		else if(step == STEP.CHARA_SETTING)
			EndCharaSound(false);
	}

	/// <summary>
	/// キャラ・サウンド選択を開く（charaSoundButtonObjから呼ばれる）
	/// </summary>
	public void clickCharaSound(){
		if(!isAlbumInput()){
			return;
		}
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		chara_sound_selectorObj.SetActive(true);
		SetCharaSoundSelect(0);
		step = STEP.CHARA_SOUND_SELECT;
	}

	void SetCharaSoundSelect(int index){
		selectedCharaSound = index;
		// The chosen option is drawn opaque, the other at half alpha.
		chara_selectorObj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, index == 0 ? 1.0f : 0.5f);
		sound_selectorObj.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, index == 1 ? 1.0f : 0.5f);
	}

	/// <summary>
	/// 0でキャラ設定、1で音楽部屋を開く（chara_selectorObj・sound_selectorObjからも呼ばれる）
	/// </summary>
	public void StartCharaSound(int index){
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
		chara_sound_selectorObj.SetActive(false);
		// 0 hides the main UI and opens the setting panel for the current character; any other
		// index opens the music room.
		if(index == 0){
			main_parts.SetActive(false);
			chara_setting_parts.SetActive(true);
			chara_setting_parts.GetComponent<AlbumCharaSetController>().Setup(selectedChara);
			StartCharaSetting(true, false);
			step = STEP.CHARA_SETTING;
		}else{
			bgmPlayer.SetActive(true);
			step = STEP.SOUND_SETTING;
		}
	}

	/// <summary>
	/// 選択・設定を閉じてアルバムの一覧に戻る。キャラ設定はisBackで元に戻し、そうでなければ保存する
	/// </summary>
	void EndCharaSound(bool isBack){
		// Only the character setting panel saves or reverts; every panel is then closed and the
		// list rebuilt with the cursor on the last opened group.
		if(step == STEP.CHARA_SETTING){
			StartCharaSetting(false, isBack);
		}
		chara_sound_selectorObj.SetActive(false);
		chara_setting_parts.SetActive(false);
		bgmPlayer.SetActive(false);
		main_parts.SetActive(true);
		SetAlbumStep1(selectedChara);
	}

	/// <summary>
	/// マウスがスクロールエリア内にあるか
	/// </summary>
	bool isMouseInScrollArea()
	{
		if(SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(scrollObj.gameObject, null))
			return true;
		else
			return false;
	}

	void SetSelect(bool skipSelect=false)
	{
		// Clears every thumbnail but the cursor, notes the last one reporting mouse selection, and
		// clears the EventSystem selection. With skipSelect the hovered thumbnail becomes the
		// cursor; the cursor is then clamped to 0..selectedItemMax-1, highlighted and scrolled
		// into view.
		int mouseSelectIndex = -1;
		for (int i = 0; i < albumThumList.Count; i++) {
			if(i != selectedItem){
				albumThumList[i].SetSelect(false);
			}
			if(albumThumList[i].isMouseSelected()){
				mouseSelectIndex = i;
			}
		}
		EventSystem.current.SetSelectedGameObject(null);
		if(skipSelect){
			if(mouseSelectIndex >= 0){
				if(mouseSelectIndex != selectedItem){
					albumThumList[selectedItem].SetSelect(false);
				}
				selectedItem = mouseSelectIndex;
			}
		}

		if(selectedItem < 0){
			selectedItem = 0;
		}
		if (selectedItem >= selectedItemMax) {
			selectedItem = selectedItemMax-1;
		}
		albumThumList[selectedItem].SetSelect(true);

		checkScrollIfNeed();
	}

	IEnumerator ChangeListEffect(int index,float fix,int step)
	{

		// Reveals the list and its thumbnails, places the cursor and accepts input again.
		scrollObj.SetActive (true);
		for (int i = 0; i < albumThumList.Count; i++) {
			albumThumList[i].GetComponent<CanvasGroup>().alpha = 1;
		}
		SetSelect ();
		inputWait = false;

		// Destroy of the previous thumbnails takes effect only at the end of the frame, so the
		// scroll is set one frame later, when only the new ones remain; 0 restores scrollTemp,
		// anything else goes to the top.
		yield return null;

		if(step == 0)
			setScroll(scrollTemp);
		else
			setScroll(0);
		yield return null;
	}



	void ChangeCharaEffect()
	{
		// The character starts transparent at StartCharaPosX, then fades in and slides to
		// DefaultCharaPosX over 0.8 seconds.
		charaMain.GetComponent<spriteBase>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		charaMain.transform.localPosition = new Vector2(StartCharaPosX,charaMain.transform.localPosition.y);
		charaMain.GetComponent<spriteBase>().FadeIn (0, 0.8f, 100f);
		charaMain.transform.DOLocalMoveX(DefaultCharaPosX,0.8f);
	}

	void StartCharaSetting(bool start, bool isBack)
	{
		// Opening slides the character from DefaultCharaPosX to SettingCharaPosX; closing slides
		// it back and reverts or saves the panel's settings.
		if (start) {
			charaMain.transform.localPosition = new Vector2(DefaultCharaPosX,charaMain.transform.localPosition.y);
			charaMain.transform.DOLocalMoveX(SettingCharaPosX,0.8f);
		} else {
			charaMain.transform.localPosition = new Vector2(SettingCharaPosX,charaMain.transform.localPosition.y);
			charaMain.transform.DOLocalMoveX(DefaultCharaPosX,0.8f);
			if (isBack) {
				chara_setting_parts.GetComponent<AlbumCharaSetController> ().RevertSetting ();
			} else {
				chara_setting_parts.GetComponent<AlbumCharaSetController> ().SaveSetting ();
			}
		}
	}
	
	void OnDestroy()
	{
		// Releases assets loaded through assetLoader when this object is destroyed.
		assetLoader.UnloadAllAssets();
	}

	/// <summary>
	/// Name plate sprites for each language, indexed by character index.
	/// </summary>
	public List<Sprite> namePicList_jp;
	public List<Sprite> namePicList_us;
	public List<Sprite> namePicList_cn;
	public List<Sprite> namePicList_tw;

}
