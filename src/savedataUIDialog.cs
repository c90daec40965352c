/*
 * Drives one save-list dialog in three modes chosen by type: 0 saves, 1 loads, 2 reorganises.
 * Setup rebuilds the rows for one save group under contentsRoot and registers them in the
 * ButtonGroup. Each row reports its slot through doCallBack, which acts by mode through callbacks
 * the owner sets beforehand. select is the cursor's index into the row list, and SetScroll keeps
 * it inside a four-row visible window. OnEnable calls Init each time the dialog is shown,
 * restoring the group kept in optionSaveData. Update stops all input while another dialog, the
 * icon selector or the reorganise popup is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class savedataUIDialog : MonoBehaviour {


  /// <summary>
  /// Mode switch read by Init, doCallBack, Setup, Update and clickEsc: 0 save, 1 load, 2
  /// reorganise.
  /// </summary>
  public int type;
	public List<Sprite> infoTextureList;
	public GameObject blockPrefab;
	public GameObject contentsRoot;
  public GameObject scrollObj;
  public GameObject backArea;
	public List<GameObject> filterIconList;
  public GameObject targetGroup;
  public GameObject targetGroupIcon;
  public GameObject quickTarget;
  public List<Sprite> iconTextureList;
  public GameObject iconSelector;
  public GameObject iconSelectorButton;
	public GameObject infobar;

	/// <summary>
	/// Row position in bgroup.buttonList, not a save slot number. Slots come from each row's
	/// savedataUIBlock.
	/// </summary>
	private int select = 0;
  /// <summary>
  /// Value of select at the last scroll check. Its gap from select sets how far checkScrollIfNeed
  /// scrolls down.
  /// </summary>
  private int selectOld = 0;

  private int selectedGroupIndex = 0;

  /// <summary>
  /// Both receive the slot index. A null callback is skipped.
  /// </summary>
  System.Action<int> cbSave = null;
	System.Action<int> cbLoad = null;
  /// <summary>
  /// The reorganise callbacks receive the slot index, the current group and the row object.
  /// cbChangeOrder is used only while savedataSeri.changeMode is set.
  /// </summary>
  System.Action<int,int,GameObject> cbSeiri = null;
  /// <summary>
  /// The reorganise callbacks receive the slot index, the current group and the row object.
  /// cbChangeOrder is used only while savedataSeri.changeMode is set.
  /// </summary>
  System.Action<int,int,GameObject> cbChangeOrder = null;

  ButtonGroup _bgroup = null;
  /// <summary>
  /// Fetched on first use and cached, so contentsRoot must already carry a ButtonGroup.
  /// </summary>
  private ButtonGroup bgroup{
    get{
      if(_bgroup == null){
        _bgroup = contentsRoot.GetComponent<ButtonGroup>();
      }
      return _bgroup;
    }
  }
  UnityEngine.UI.ScrollRect _scroll = null;
  private UnityEngine.UI.ScrollRect scroll{
    get{
      if(_scroll == null){
        _scroll = scrollObj.GetComponent<UnityEngine.UI.ScrollRect>();
      }
      return _scroll;
    }
  }


  
  public void SetCallBackSave (System.Action<int> cb){
    cbSave = cb;
  }
  
  public void SetCallBackLoad(System.Action<int> cb){ 
    cbLoad = cb;
  }

  public void SetCallBackSeiri (System.Action<int,int,GameObject> cb){
    cbSeiri = cb;
  }


  public void SetCallBackChangeOrder (System.Action<int,int,GameObject> cb){
    cbChangeOrder = cb;
  }

  public int GetGroupIndex(){ return this.selectedGroupIndex;}
   



  

	/// <summary>
	/// Rebuilds rows for the remembered group, then plays the mode's voice and info text. Type 2
	/// gets neither.
	/// </summary>
	public void Init(){
		selectedGroupIndex = userDataUtil.optionSaveData.selectedGroup;
		Setup(userDataUtil.optionSaveData.selectedGroup);
		if(type == 0){
			SystemSoundPlayer.playSystemVoice(40);			
			infobar.GetComponent<Inforbar>().SetInfoText(MessageDialog.SAVE_DIALOG_INFO_TEXT);			
		}else if(type == 1){
			SystemSoundPlayer.playSystemVoice(50);			
			infobar.GetComponent<Inforbar>().SetInfoText(MessageDialog.LOAD_DIALOG_INFO_TEXT);
		}
									
		SetScroll();
	}
  

	void OnEnable(){

		Init();
	}
	
	void doCallBack(int index,GameObject self){
		if(type == 0){
			// A new slot saves at once. An existing one needs a yes answer before it is
			// overwritten.
			if(userDataUtil.isNewSavedata(index)){
				doSave(index);
			}else{
				SingletonMonoBehaviour<MessageDialog>.Instance.OpenYesNoDialog(MessageDialog.SAVE_CHECK_MESSAGE,
				                                                               ()=>{
																						doSave(index);	
				                                                               });
			}
		}else if(type == 1){
			// Rows whose data language does not match are ignored without feedback.
			if(!userDataUtil.IsDataLanguageMatch(index))
			{
				return;
			}
			// Confirmation is asked only while the scriptPlayer scene is active.
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer"){
				SingletonMonoBehaviour<MessageDialog>.Instance.OpenYesNoDialog(MessageDialog.LOAD_CHECK_MESSAGE,
				                                                               ()=>{
																						doLoad(index);	
				                                                               });
			}else{
				doLoad(index);
			}
		}else if(type == 2){
    // In reorganise mode, changeMode chooses which of the two callbacks handles the row.
    if(SingletonMonoBehaviour<savedataSeri>.Instance.changeMode){
      if(cbChangeOrder != null){
       cbChangeOrder(index,selectedGroupIndex, self );
      }
    }else{
      if(cbSeiri != null){
       cbSeiri(index,selectedGroupIndex, self );
      }
    }
		}
	}
	void doSave(int index){

		if(cbSave != null){
			cbSave(index);
		}

		select = index;
		// Rebuilds the list so the saved row shows its new data.
		Init();
	}

	void doLoad(int index){
		// Blocks this dialog's Update from this point, and this method does not clear the block
		// itself.
		inputEvent.stopUpdate = true;
		if(cbLoad != null){
			cbLoad(index);
		}
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer"){
			clickToGame();
		}	
	}
	/// <summary>
	/// With n rows and 4 visible, the scroll has n-4 steps. For n=10 one row is 1/6 of the
	/// normalized range. For n of 4 or fewer the step is 0.
	/// </summary>
	void SetScroll(){
    int n = bgroup.buttonList.Count;
    int listSize = 4;
    int denominator = n-listSize;
    float scrollStepFix;
    if(denominator <=0){
      scrollStepFix = 0;
    }else{
      scrollStepFix = 1.0f/denominator;
    }
    checkScrollIfNeed(scrollStepFix);
  }

	void checkScrollIfNeed(float scrollStepFix){
    int listSize = 4;
    // Top visible row: normalized position 1 is the top, so for n=10 a position of 0.5 gives
    // (1-0.5)/(1/6) = 3.
    int vCursor = (int)Mathf.Round((1f-scroll.verticalNormalizedPosition)/scrollStepFix);
    int pos = select;

    // Above the window, the selection becomes the top row. Below it, the window moves down by the
    // rows moved: top 3, select 6 to 7 gives top 4, position 1-4/6.
    if(pos < vCursor){
      scroll.verticalNormalizedPosition = 1f - (pos * scrollStepFix);
    }else if(pos > vCursor + (listSize-1)){
    int diff = Mathf.Abs(selectOld - select);
      scroll.verticalNormalizedPosition = 1f - ((vCursor + diff) * scrollStepFix);
    }
		selectOld = select;
  }
	void Update(){

		// The gates run in order: a pending load, the icon selector, a message dialog, then in
		// mode 2 the reorganise popup. Each one turns off row updates and keyboard handling.
		if(inputEvent.stopUpdate == true){
			return;
		}
		if(iconSelector.activeSelf){
			bgroup.updateFlag = false;				
				return;
		}else if(SingletonMonoBehaviour<MessageDialog>.Instance.isOpened()){
			bgroup.updateFlag = false;
			return;
		}else if(type == 2){
			if(SingletonMonoBehaviour<savedataSeri>.Instance.isOpened()){
				SingletonMonoBehaviour<savedataSeri>.Instance.doUpdate();
				// Locks list scrolling while the popup takes input.
				scroll.vertical = false;
				bgroup.updateFlag = false;
				return;
			}else{
				scroll.vertical = true;			
			}
		}
	
		bgroup.updateFlag = true;
	    if(!SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(scrollObj))
    {
		  SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(backArea);
  		}
					
		for(int i=0; i<bgroup.buttonList.Count;i++){	
      // Each row gets its per-frame update before keys are read.
      bgroup.buttonList[i].GetComponent<savedataUIBlock>().doUpdate();
    }
    UpdateInput();
	
	}
	void UpdateInput(){
		// The mouse wheel counts the same as the arrow keys.
		bool pKeyUP = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP) || SingletonMonoBehaviour<inputEvent>.Instance.isMouseWheelUp();
		bool pKeyDown = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN) || SingletonMonoBehaviour<inputEvent>.Instance.isMouseWheelDown();			
		bool pKeyReturn = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER);			
		bool pKeyEsc = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC);			
		bool pKeySpace = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_SPACE);
		bool pKeyPageUp = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_PAGE_UP);			
		bool pKeyPageDown = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_PAGE_DOWN);			
        
		if(pKeyUP){
			select--;
			// Movement clamps at both ends instead of wrapping.
			if(select <0) select =0;
			bgroup.SetSelect(select);
			SetScroll();
		}else if(pKeyDown){
			select ++;
			if(select >= bgroup.buttonList.Count) select = bgroup.buttonList.Count-1;
			bgroup.SetSelect(select);
			SetScroll();
		}else if(pKeyPageUp){
			clickPageUp();  
		}else if(pKeyPageDown){
			clickPageDown();        
		}	
		
		if(pKeyReturn){
			clickEnter();
		}else if(pKeyEsc){
			clickEsc();				
		}else if(pKeySpace){
			clickSpace();				
		}		        
	}

  public void Setup(int groupIndex){		
    if(this.type != 1){
      // Only load mode can show group 9. Other modes are held at group 8 or below.
      if(9<=groupIndex) groupIndex = 8;
    }
    // Cleared first so the list never holds rows that Destroy, deferred to the end of the frame,
    // is about to remove.
    bgroup.buttonList.Clear();
		foreach(Transform child in contentsRoot.transform){
   GameObject.Destroy(child.gameObject);
  }
  userDataUtil.UpdateAllSingleSaveData();
  List<userDataUtil.ScriptSaveData> saveList =  userDataUtil.GetSaveListGroup(groupIndex);
   selectedGroupIndex = groupIndex;
  // Persists the shown group, so the next OnEnable reopens it.
  userDataUtil.optionSaveData.selectedGroup = selectedGroupIndex;
  for(int i=0;i<saveList.Count;i++){
    GameObject obj = Instantiate(blockPrefab);
    savedataUIBlock UIBlock = obj.GetComponent<savedataUIBlock>();
    
    int slotIndex = userDataUtil.KeyToIndex(saveList[i].key);
    if(groupIndex == 9){
      // Group 9 rows get slots numbered past SAVEDATA_MAX, in list order, instead of the key's
      // slot.
      slotIndex = userDataUtil.SAVEDATA_MAX+1+i;
    }

    // Entries whose slot index is not above 0 are dropped, and their row object is destroyed.
    if(0 < slotIndex){ 
      userDataUtil.ScriptSaveData data = saveList[i];
      UIBlock.Setup(data.title,data.day,data.moon, data.bloodmeter, data.savingDate, slotIndex, data.screenshotPath ,doCallBack, data.language, data.screenshotByteData);
      obj.transform.SetParent(contentsRoot.transform);
      obj.transform.localScale = Vector2.one; 
      bgroup.buttonList.Add(obj);
      if(type == 1)
	  {
		  UIBlock.CheckLanguage();
	  }
    }else{
      GameObject.Destroy(obj);
    }
  }

  // Save mode appends a blank "new" row at the end while total saves are below the limit.
  if(type == 0 && userDataUtil.GetAllSaveCount() < userDataUtil.SAVEDATA_MAX){
    int newSaveIndex = userDataUtil.FindNewSavedataindex();
    if(0 <= newSaveIndex){
      GameObject obj = Instantiate(blockPrefab);
      obj.GetComponent<savedataUIBlock>().Setup(MessageDialog.NEW_SAVEDATA_TEXT, 0,0,-1, "",newSaveIndex , "", doCallBack, 0, null);    
      obj.transform.SetParent(contentsRoot.transform);
      obj.transform.localScale = Vector2.one; 
      bgroup.buttonList.Add(obj);
    }
  }

  // With no rows, it shows a notice and returns before resetting select or scrolling.
  if(bgroup.buttonList.Count <= 0){
   SingletonMonoBehaviour<MessageDialog>.Instance.OpenPushDialog(MessageDialog.NON_SAVEDATA_MESSAGE,null);
    return;
  }
  
  select = 0;
  bgroup.SetSelect(select); 
   SetScroll();  
  }

	public void SetGroupIcon(int groupIndex,int iconIndex){
    
    // Groups above 9 are ignored. The choice is stored in optionSaveData and shown on that group's
    // filter icon.
    if(groupIndex <= 9){
      userDataUtil.optionSaveData.saveGroupIcon[groupIndex] = iconIndex;

			Sprite sprite = iconTextureList[iconIndex];
			filterIconList[groupIndex].GetComponent<UnityEngine.UI.Image>().sprite = sprite ;
		}
	}

	/// <summary>
	/// グループアイコン選択を開き、選ばれたアイコンを表示中のグループに設定する（iconSelectorButtonから呼ばれる）
	/// </summary>
	public void clickGroupIcon(){
		// Captured so the callback sets the icon of the group shown when the selector opened.
		int groupIndex = selectedGroupIndex;
		if(groupIndex >= userDataUtil.optionSaveData.saveGroupIcon.Length) return;
		iconSelector.SetActive(true);
		iconSelector.GetComponent<groupIconSelector>().Setup(userDataUtil.optionSaveData.saveGroupIcon[groupIndex], (icon) => {
			SetGroupIcon(groupIndex, icon);
		});
	}

	public void clickPageUp(){
		// Moves one visible page of 4 rows and clamps at the top.
		select -= 4;
		if(select <0) select = 0;
    bgroup.SetSelect(select);  
    SetScroll();
	}
	public void clickPageDown(){
		// Moves one visible page of 4 rows and clamps at the last row.
		select += 4;
		if(select >= bgroup.buttonList.Count) select = bgroup.buttonList.Count-1;
    bgroup.SetSelect(select);  
    SetScroll();
	}
	void clickToTitle(){
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL); 
		UnityEngine.SceneManagement.SceneManager.LoadScene("Title");   
	}

	void clickToGame(){
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL); 
		// Hides both this dialog and its parent, returning to the game screen.
		gameObject.SetActive(false);
	    gameObject.transform.parent.gameObject.SetActive(false);
	}
   
	public void clickSpace(){  
		// Inside scriptPlayer this closes the dialog. Anywhere else it goes back to the title
		// scene.
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer"){
			clickToGame();
		}else{
			clickToTitle();
		}
	}
    
	public void clickEsc(){  
		if(type == 2){
			// Lets the reorganise popup handle Esc before the dialog reacts.
			SingletonMonoBehaviour<savedataSeri>.Instance.clickEsc();
		}
		
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL); 
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer"){
			// In scriptPlayer this resets the game menu and hides only this object, while its
			// parent stays active.
			SingletonMonoBehaviour<GameMenuMode>.Instance.ResetMenu();
			gameObject.SetActive(false);
		}else{
			clickSpace();
		}
	}
    
	public void clickEnter(){
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
    GameObject obj = bgroup.GetSelectedObj();
    // Uses the row's own slot number, so slots from Setup, including the group 9 offsets, reach
    // doCallBack unchanged.
    int index  = obj.GetComponent<savedataUIBlock>().GetSaveIndex();
    GameObject self = obj.GetComponent<savedataUIBlock>().GetGameObject();
    doCallBack(index,self);
	}
}
