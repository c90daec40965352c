/*
 * Runs the title screen: plays the title BGM, plays an intro once per run of the app, slides the
 * logo in, then shows a main menu of five buttons or a sub menu of the buttons after them. Update
 * steps whichever T_AnimCmd sits in cmd and, unless inputEvent.stopUpdate is set, reads hover, up,
 * down, Enter, Esc and Backspace. selectedItem, carried across scenes through
 * userDataUtil.selectedMenuItem, sets the lit button and which menu opens. Choices swap menus,
 * switch language, quit, or load assets and then the scriptPlayer, option or album scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

//
//  タイトル画面コンテローラー
//
public class TitleController : MonoBehaviour
{
    /// <summary>
    /// Main menu buttons occupy indices 0 to 4 of buttonObjList; the sub menu starts at this index.
    /// </summary>
    private const int MAIN_MENUITEMS_NUM = 5;
    public GameObject titleBG;
    public List<Sprite> bgSpriteList;
    public GameObject logoObj;
    public GameObject mainMenu;
    public GameObject subMenu;
    public GameObject envEffectFlower;
    /// <summary>
    /// Buttons in the order doButton numbers them; ChangeMenu addresses indices 0 to 8 directly and
    /// each language sprite array is indexed the same way, so all need at least that many entries.
    /// </summary>
    public List<GameObject> buttonObjList;
    /// <summary>
    /// Button components cached by InitButton; used for hover tests and for the count of entries.
    /// </summary>
    List<Button> buttonList = new List<Button>();
    [SerializeField]
    Image imgAnimTitle;
    [SerializeField]
    Image imgCompanyLogo;
    [SerializeField]
    Sprite[] spriteAnimTitle;

    [SerializeField]
    Sprite[] spriteBtnImage_ja_jp;
    [SerializeField]
    Sprite[] spriteBtnImage_en_us;
    [SerializeField]
    Sprite[] spriteBtnImage_zh_cn;
    [SerializeField]
    Sprite[] spriteBtnImage_zh_tw;

    /// <summary>
    /// Index into buttonObjList of the lit button; a negative value lights none, and
    /// CoroutineShowBtn turns it into 0.
    /// </summary>
    int selectedItem;
    bool inputWait = true;
    bool isBtnShown = false;
    /// <summary>
    /// Static, so it keeps its value across scene loads within one run and the intro plays only on
    /// the first visit to the title.
    /// </summary>
    static bool isTitleAnimPlayed = false;

    /// <summary>
    /// The command Update steps each frame; assigning a new T_AnimCmd replaces the running
    /// sequence, which is how EndUpTitleAnim and the scene loaders take over.
    /// </summary>
    T_AnimCmd cmd = new T_AnimCmd();

    // Start is called before the first frame update
    void Start()
    {
        // ----入力待ち解除
        inputEvent.stopUpdate = false;

        // ----前に選択していたメニューのカーソルを表示
        selectedItem = userDataUtil.selectedMenuItem;

        // ----ボタンリストの初期化
        InitButton();

        // ----メインメニューは非表示
        mainMenu.SetActive(false);
        subMenu.SetActive(false);

        // ----言語に合わせてボタン表示をする
        ApplyLanguageBtn();

        // ----BGM流し始め
        string bgmName = userDataUtil.GetTitleBGMName();
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(SoundManager.CHANNEL_NUM.CH_0, bgmName, true, 1.0f);

        // ----達成率表示の背景を表示するかチェック
        if (userDataUtil.checkEndingAlbumFlag("SSF_END_32"))
        {
            // bgSpriteList needs at least two entries; index 1 is the background once that ending
            // flag is set.
            titleBG.GetComponent<Image>().sprite = bgSpriteList[1];
        }

        // ----タイトルアニメは初回のみ再生する
        if (!isTitleAnimPlayed)
        {
            StartAnimTitle();
            // Set right after starting the intro, so later returns to the title go straight to
            // StartTitleExecution.
            isTitleAnimPlayed = true;
        }
        else
        {
            StartTitleExecution();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Stepped before the stopUpdate check, so the loading sequences keep polling while input
        // is blocked.
        cmd.Update();

        if (inputEvent.stopUpdate)
        {
            return;
        }

        inputWork();
    }

    /// <summary>
    /// 全てのセーブ情報をクリアするのに使用
    /// </summary>
    private void ClearAllSave()
    {
        // ----全セーブデータクリアー
        PlayerPrefs.DeleteKey(userDataUtil.ALL_SAVEDATA_KEY);
        // ----個別データクリアー
        for (int i = 0; i <= userDataUtil.SAVEDATA_MAX; ++i)
        {
            // Keys with suffixes 0 through SAVEDATA_MAX inclusive are removed, so SAVEDATA_MAX + 1
            // slot keys in all.
            PlayerPrefs.DeleteKey(userDataUtil.SINGLE_SAVEDATA_KEY + i.ToString());
        }
        // ----オプションデータクリアー
        PlayerPrefs.DeleteKey(userDataUtil.OPTION_SAVEDATA_KEY);
    }

    /// <summary>
    /// インプット関係
    /// </summary>
    void inputWork()
    {
        // ------クリアボタンを押したらデータ全部消す
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            // Backspace wipes every save slot and the options once the player answers yes.
            SingletonMonoBehaviour<MessageDialog>.Instance.OpenYesNoDialog(MessageDialog.CLEAR_ALL_MESSAGE, ClearAllSave);
        }

        // ----入力待ち
        if (inputWait)
        {
            // True until ChangeMenu first shows the menu and while it animates, so no selection or
            // button fires during the intro, the logo slide or a transition.
            return;
        }

        // ----選択中のボタンを更新（マウス）
        for (int i = 0; i<buttonList.Count; ++i)
        {
            // A button answers hover only when it belongs to the visible menu, except the last
            // entry, which answers in either; with nine buttons and the main menu up, indices 0 to
            // 4 and 8 respond.
            bool isInput = false;
            if (i < MAIN_MENUITEMS_NUM &&  mainMenu.activeSelf)
            {
                isInput = true;
            }
            else if (i>=MAIN_MENUITEMS_NUM && subMenu.activeSelf)
            {
                isInput = true;
            }
            else if (i == buttonList.Count - 1)
            {
                isInput = true;
            }

            if (isInput && SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(buttonList[i].gameObject))
            {
                SetSelect(i);
            }
        }

        // ----選択中のボタンを更新（キー）
        if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
        {
            // Up stops at 0 in the main menu and at MAIN_MENUITEMS_NUM in the sub menu, so the
            // cursor never crosses into the other menu.
            int num = selectedItem;
            // ----メインメニューのとき
            if (mainMenu.activeSelf)
            {
                if (num > 0) --num;
            }
            else
            {
                if (num > MAIN_MENUITEMS_NUM) --num;
            }
            SetSelect(num);
        }
        else if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
        {
            // Down clamps to index 4 in the main menu; in the sub menu it runs up to the last
            // button.
            int num = selectedItem;
            if (mainMenu.activeSelf)
            {
                ++num;
                if (num >= MAIN_MENUITEMS_NUM) num = MAIN_MENUITEMS_NUM-1;
            }
            else
            {
                if (num < buttonList.Count - 1) ++num;
            }
            SetSelect(num);
        }

        // Acts on selectedItem, which hover may already have changed earlier in this call.
        if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
        {
            // ----ボタンを処理する
            doButton(selectedItem);
            return;
        }
        if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC))
        {
            // Goes back from the sub menu or quits from the main menu; see buttonEnd.
            buttonEnd();
            return;
        }
    }

    void InitButton()
    {
        // ----ボタンの初期化
        buttonList.Clear();
        for (int i = 0; i < buttonObjList.Count; ++i)
        {
            // Scale 0 hides every button until ChangeMenu grows the menu being shown to scale 1.
            buttonObjList[i].transform.localScale = new Vector2(0f, 0f);
            buttonList.Add(buttonObjList[i].GetComponent<Button>());
        }
    }

    // ----ボタンを選択状態にする
    void SetSelect(int index)
    {
        // The cursor sound plays only when the index changes, so hovering the already selected
        // button every frame stays silent.
        if(index != selectedItem)
        {
            SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
        }
        selectedItem = index;
        // ----全てを半透明に
        for (int i = 0; i < buttonObjList.Count; ++i)
        {
            // Dimming all before lighting one leaves exactly one button at alpha 1, or none for a
            // negative index.
            buttonObjList[i].GetComponent<CanvasGroup>().alpha = 0.5f;
        }

        // ----選択しているやつを不透明に
        if (index < 0) return;
        buttonObjList[index].GetComponent<CanvasGroup>().alpha = 1f;

        // ----メニュー呼出（メイン）
        if (index < MAIN_MENUITEMS_NUM)
        {
            // An index below five shows the main menu, one from five up to the second last shows
            // the sub menu, and the last index leaves both menus as they are.
            mainMenu.SetActive(true);
            subMenu.SetActive(false);
            return;
        }
        // ----メニュー呼出（サブ）
        if (index < buttonObjList.Count - 1)
        {
            mainMenu.SetActive(false);
            subMenu.SetActive(true);
            return;
        }
    }

    /// <summary>
    /// ボタンの処理
    /// </summary>
    void doButton(int index)
    {
        // Indices follow buttonObjList order; anything outside 0 to 8 does nothing.
        switch (index)
        {
            case 0: // ----A.はじめから
                buttonStart();
                return;
            case 1: // ----B.ロード
                buttonContinue();
                return;
            case 2: // ----C.オプション
                buttonOption();
                return;
            case 3: // ----D.その他
                buttonOther();
                return;
            case 4: // ----E.言語
                buttonLanguage();
                return;
            case 5: // ----0.探索済み事物
                buttonAlbum();
                return;
            case 6: // ----1.ガイド
                buttonFlow();
                return;
            case 7: // ----2.キーワード情報
                buttonYogo();
                return;
            case 8: // ----3.達成率
                buttonEnding();
                return;
            default:
                return;
        }
    }

    // ----A. はじめから
    public void buttonStart()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 0;
        // ----ロードセーブを初期化
        userDataUtil.LoadSaveDataIndex = -1;

        // ----これまでのデータをクリア
        userDataUtil.clearSingleData();

        // ----BGMストップ
        SingletonMonoBehaviour<SoundManager>.Instance.StopBGM(SoundManager.CHANNEL_NUM.CH_0);

        // ----スタートはじめから
        userDataUtil.start_script_name = "SCRIPT/" + scriptPathConverter.GetLocalizedPath() + "main_sce.AS";

        // ----オプションモードなし
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.NONE;

        // The start script path and cleared state are left in userDataUtil before the assets load
        // and the scriptPlayer scene opens.
        StartLoadAssetThenToScriptPlayer();
    }

    // ----B. つづきから
    public void buttonContinue()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 1;

        // ----音を止める
        SingletonMonoBehaviour<SoundManager>.Instance.StopAllSound();

        // ----モードセットしてオプション画面へ
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.LOADDIALOG;

        // The stored mode is what sets the option-scene buttons apart; buttonContinue also stops
        // all sound, and buttonEnding also resets LoadSaveDataIndex.
        StartLoadAssetThenToOption();
    }

    // ----C. オプション
    public void buttonOption()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 2;
        // ----モードセットしてオプション画面へ
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.OPTIONDIALOG;

        StartLoadAssetThenToOption();
    }

    // ----D. サブメニュー
    public void buttonOther()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 3;

        // ----サブメニューを表示する
        StartCoroutine(ChangeMenu(1, () =>
        {
            // ----選択状態にする
            selectedItem = MAIN_MENUITEMS_NUM;
            // Lights the first sub-menu button once the swap finishes.
            SetSelect(selectedItem);
        }));
    }

    // ----E. 言語
    public void buttonLanguage()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 4;

        // ----言語を変更してボタンのイメージを変える
        SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.SwitchToNextLanguage();
        // Button sprites switch at once for the new language while the menu stays as it is.
        ApplyLanguageBtn();
    }

    // ----0. アルバム
    public void buttonAlbum()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 5;

        // Uses its own loader, which waits for album assets rather than option assets.
        StartLoadAssetThenToAlbum();
    }

    // ----1. ガイド
    public void buttonFlow()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 6;

        // ----モードセットしてオプション画面へ
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.FLOWMAP;

        StartLoadAssetThenToOption();
    }

    // ----2. キーワード情報
    public void buttonYogo()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 7;

        // ----モードセットしてオプション画面へ
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.KEYWORDDIALOG;

        StartLoadAssetThenToOption();
    }

    // ----3. 達成率
    public void buttonEnding()
    {
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);

        // Reset to -1 here as in buttonStart; the other option-scene buttons leave it unchanged.
        userDataUtil.LoadSaveDataIndex = -1;

        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 8;

        // ----モードセットしてオプション画面へ
        userDataUtil.optionModeSelect = userDataUtil.OPTION_MODE.ENDING;

        StartLoadAssetThenToOption();
    }

    // ----戻るボタン（押されたのが自分より上位のメニュー
    public void buttonEnd()
    {
        // ----前に選択していたメニューを初期化
        userDataUtil.selectedMenuItem = 0;

        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);

        // ----メインメニューのとき
        if (mainMenu.activeSelf)
        {
            // Leaving the main menu closes the application; Application.Quit has no effect in the
            // editor.
            Application.Quit();
        }
        // ----サブメニューのとき
        else
        {
            StartCoroutine(ChangeMenu(2, () =>
            {
                // ----選択状態にする
                selectedItem = 3;
                // Index 3 is the button that opened the sub menu, so the cursor returns to where
                // the player left the main menu.
                SetSelect(selectedItem);
            }));
        }
        
    }

    // ----ロゴをセットしてくれるところ
    IEnumerator MoveLogo(Action callback = null)
    {
        bool wait = true;
        logoObj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // wait is cleared only by the tween's OnComplete, so the flowers, voice and callback
        // follow the one-second slide of the logo from x 0 to 360.
        logoObj.transform.DOLocalMoveX(360f, 1f).OnComplete(() =>
        {
            wait = false;
        });

        while (wait)
        {
            yield return null;
        }

        // ----花を出してくれる
        envEffectFlower.SetActive(true);
        envEffectFlower.GetComponent<EnvEffFlower>().Setup(20);

        // ----音声を再生
        SystemSoundPlayer.playSystemVoice(1);

        // CoroutineShowBtn passes the callback that opens a menu, so menus appear only after the
        // slide.
        callback?.Invoke();
    }

    /// <summary>
    /// メニューのチェンジ
    /// </summary>
    /// <param name="type">0 メインを表示、1 Main→Sub、2 Sub→Main、3 サブを表示</param>
    IEnumerator ChangeMenu(int type, Action callback = null)
    {
        int step = 0; // 0→消去中、1→表示中、2→表示終了
        // scaleTime is the scale the outgoing buttons shrink to, 0.3, not a time; inTime and
        // outTime are tween lengths in seconds.
        float scaleTime = 0.3f;
        float inTime = 0.25f;
        float outTime = 0.25f;
        
        // Input stays blocked from here until the grow tween ends.
        inputWait = true;

        // ----メインメニューをそのまま表示
        if (type == 0)
        {
            // Type 0 skips the shrink and becomes 2, so the code below grows the main menu; type 3
            // becomes 1 the same way for the sub menu.
            step = 1;
            type = 2;// 1→Subを表示、2→Mainを表示
        }
        // ----Main→Subメニュー
        else if (type == 1)
        {
            // ----メインメニューを徐々に消して行く
            buttonObjList[0].transform.DOScale(scaleTime, outTime).OnComplete(() =>
            {
                // Only the first button's tween advances step; the others start together with the
                // same length.
                step = 1;
            });
            buttonObjList[1].transform.DOScale(scaleTime, outTime);
            buttonObjList[2].transform.DOScale(scaleTime, outTime);
            buttonObjList[3].transform.DOScale(scaleTime, outTime);
            buttonObjList[4].transform.DOScale(scaleTime, outTime);
        }
        // ----サブメニューを徐々に消して行く
        else if (type == 2)
        {
            buttonObjList[5].transform.DOScale(scaleTime, outTime).OnComplete(() =>
            {
                step = 1;
            });
            buttonObjList[6].transform.DOScale(scaleTime, outTime);
            buttonObjList[7].transform.DOScale(scaleTime, outTime);
            buttonObjList[8].transform.DOScale(scaleTime, outTime);
        }
        else if (type == 3)
        {
            step = 1;
            type = 1;
        }


        // Waits for the shrink; for types 0 and 3 step is already 1, so this loop is skipped.
        while (step == 0)
        {
            yield return null;
        }

        // ----サブメニューを見せて行く
        if (type == 1)
        {
            // Menus are toggled only after the shrink, so outgoing buttons stay visible while they
            // shrink.
            mainMenu.SetActive(false);
            subMenu.SetActive(true);
            buttonObjList[5].transform.DOScale(1f, inTime).OnComplete(() =>
            {
                step = 2;
            });
            buttonObjList[6].transform.DOScale(1f, inTime);
            buttonObjList[7].transform.DOScale(1f, inTime);
            buttonObjList[8].transform.DOScale(1f, inTime);
        }
        // ----メインメニューを見せて行く
        else if (type == 2)
        {
            mainMenu.SetActive(true);
            subMenu.SetActive(false);
            buttonObjList[0].transform.DOScale(1f, inTime).OnComplete(() =>
            {
                step = 2;
            });
            buttonObjList[1].transform.DOScale(1f, inTime);
            buttonObjList[2].transform.DOScale(1f, inTime);
            buttonObjList[3].transform.DOScale(1f, inTime);
            buttonObjList[4].transform.DOScale(1f, inTime);
        }

        while (step == 1)
        {
            yield return null;
        }

        inputWait = false;

        // Without a callback the stored selectedItem is lit again; with selectedItem 6,
        // CoroutineShowBtn calls type 3, the sub menu grows and SetSelect(6) lights button 6.
        if (callback != null)
        {
            callback();
        }
        else
        {
            SetSelect(selectedItem);
        }
        
    }



    /// <summary>
    /// 言語切り替えに伴ってボタンの画像を差し替える
    /// </summary>
    void ApplyLanguageBtn()
    {
        var lang_idx = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow();
        Sprite[] sp_list = spriteBtnImage_ja_jp;
        // Any language other than en_us, zh_cn or zh_tw keeps the Japanese sprites.
        switch((LocalizedAssetMgr.eLanguage)lang_idx)
        {
            case LocalizedAssetMgr.eLanguage.en_us: sp_list = spriteBtnImage_en_us; break;
            case LocalizedAssetMgr.eLanguage.zh_cn: sp_list = spriteBtnImage_zh_cn; break;
            case LocalizedAssetMgr.eLanguage.zh_tw: sp_list = spriteBtnImage_zh_tw; break;
        }

        // ----各ボタンを切り替える
        foreach(var i in Enumerable.Range(0, buttonObjList.Count))
        {
            var btn = buttonObjList[i].GetComponent<Image>();
            // Sprite i goes to button i, so each array needs at least as many sprites as there are
            // buttons.
            btn.sprite = sp_list[i];
            // Each button takes the pixel size of its sprite in the chosen language.
            btn.SetNativeSize();
        }

        // ----メッセージ再読み込み
        MessageDialog.ReloadLocalizedMsg();
    }
    /// <summary>
    /// Builds the intro: OnStart sets a black, lowered background and a transparent centred logo,
    /// the first step fades and raises the background, the second fades the logo in, and OnEnd
    /// snaps all to the final state; a step returns true to move on.
    /// </summary>
    void StartAnimTitle()
    {
        T_Ease ease = new T_Ease();

        Image imgBg = titleBG.GetComponent<Image>();
        RectTransform rect = imgBg.GetComponent<RectTransform>();
        Vector2 pos = rect.anchoredPosition;
        Color col = imgBg.color;
        // Starting offset; the background rises from y -1080 to 0.
        float movedY = -1080f;

        Image imglogo = logoObj.GetComponent<Image>();

        cmd = new T_AnimCmd();

        cmd.OnStart(() =>
        {
            // ----会社ロゴを非表示にする
            imgCompanyLogo.gameObject.SetActive(false);

            // ----フェードイン開始
            ease.StartEase(T_Ease.eType.Linear, 10f, 1.70158f);

            // ----色
            col = Color.black;
            imgBg.color = col;

            // ----背景を下へずらしておく
            pos.y = movedY;
            rect.anchoredPosition = pos;

            // ----ロゴを中央に表示
            logoObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            imglogo.color = new Color(1f, 1f, 1f, 0f);
        })
        .Append(() =>
        {
            // ----Enterキーが押されたらスキップ
            if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER) ||
                Input.GetMouseButtonDown(0))
            {
                // A skip jumps to the final state; EndUpTitleAnim puts the menu command in cmd, so
                // Update no longer steps this intro.
                EndUpTitleAnim();
                return true;
            }

            ease.Update(1f);

            // ----フェードイン
            float param = ease.GetValueNow();
            // ct = param × 20, so brightness reaches 1 at param 0.05; position keeps moving, and
            // param 0.5 gives y = (1 − 0.5) × −1080 = −540.
            float ct = param * 20f;
            col = new Color(ct, ct, ct, 1f);
            imgBg.color = col;

            pos.y = (1f-param) * movedY;
            rect.anchoredPosition = pos;
            bool isEnd = ease.IsEaseEnd();
            if (isEnd)
            {
                // The same ease is restarted for the logo fade before this step reports done, so
                // the next step reads a fresh ease.
                ease.StartEase(T_Ease.eType.Linear, 1f, 1.70158f);
            }
            return isEnd;
        })
        .Append(() =>
        {
            // ----Enterキーが押されたらスキップ
            if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
            {
                // Only Enter skips here, not a mouse click as in the previous step.
                EndUpTitleAnim();
                return true;
            }

            ease.Update(1f);
            float param = ease.GetValueNow();
            imglogo.color = new Color(1f, 1f, 1f, param);
            return ease.IsEaseEnd();
        })
        .OnEnd(()=>
        {
            // Reached when both steps finish unskipped, giving the same end state as a skip.
            EndUpTitleAnim();
        })
        .Start();
    }
    // ----アニメ終了状態に成形
    void EndUpTitleAnim()
    {
        Image imgBg = titleBG.GetComponent<Image>();
        RectTransform rect = imgBg.GetComponent<RectTransform>();

        // Matches the end of the slide and fade: position 0, opaque white.
        rect.anchoredPosition = new Vector2(0f, 0f);
        imgBg.color = new Color(1f, 1f, 1f, 1f);

        Image imglogo = logoObj.GetComponent<Image>();
        imglogo.color = new Color(1f, 1f, 1f, 1f);

        // The company logo hidden at the start of the intro comes back.
        imgCompanyLogo.gameObject.SetActive(true);

        StartTitleExecution();
    }
    /// <summary>
    /// Replaces cmd with the menu phase; OnStart starts the logo slide, which in turn opens a menu.
    /// </summary>
    void StartTitleExecution()
    {
        cmd = new T_AnimCmd();
        cmd.OnStart(()=>
        {
            // ----カーソル表示
            CoroutineShowBtn();
        })
        .Append(() =>
        {
            // isBtnShown is never set, so this step is what would have to change for the input
            // step after it to run.
            return isBtnShown;
        })
        .Append(() =>
        {
            // While stopUpdate is set, as during a scene load, input is skipped; this step never
            // returns true, so the command does not end by itself.
            if (inputEvent.stopUpdate)
            {
                return false;
            }
            // ----入力処理
            inputWork();
            return false;
        })
        .OnEnd(()=>  {

        })
        .Start();
    }
    // ----UIを表示する
    private void CoroutineShowBtn()
    {
        System.Action cb;
        isBtnShown = false;

        // The menu follows selectedItem: negative becomes 0 and opens the main menu, 0 to 4 open
        // the main menu, 5 and up the sub menu; 7, stored by buttonYogo, reopens the sub menu with
        // button 7 lit.
        if(selectedItem < 0)
        {
            cb = () => {
                selectedItem = 0;
                StartCoroutine(ChangeMenu(0));
            };
        }
        else if(selectedItem < MAIN_MENUITEMS_NUM)
        {
            cb = () => {
                StartCoroutine(ChangeMenu(0));
            };
        }
        else
        {
            cb = () => {
                StartCoroutine(ChangeMenu(3));
            };
        }

        // The chosen callback runs only after MoveLogo ends.
        StartCoroutine(MoveLogo(() => {
            cb();
        }));
    }


    // ----アセットのロードをしてからシーン遷移（はじめから、ロード）
    void StartLoadAssetThenToScriptPlayer()
    {
        LocalizedAssetMgr mgr = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance;

        cmd = new T_AnimCmd();
        cmd.OnStart(()=>
        {
            mgr.ReloadOptionAsset();//オプション画面
            mgr.ReloadCommonAsset();//セーブ画面
            // Blocks inputWork in Update while cmd keeps being stepped, so the wait below still
            // runs.
            inputEvent.stopUpdate = true;
            SingletonMonoBehaviour<OnLoadingUI>.Instance.Activate();
            // Fast load is turned off again in OnSceneScriptPlayerLoaded.
            SingletonMonoBehaviour<NS_CpuBoost>.Instance.ActivateFastLoad();
        })
        .Append(()=>{
            // Polled until both option and common assets report loaded.
            return mgr.IsOptionLoaded() && mgr.IsCommonLoaded();
        })
        .OnEnd(()=>{
            // Added before LoadSceneAsync so the sceneLoaded event for scriptPlayer is not missed;
            // the handler removes itself, so it runs once.
            SceneManager.sceneLoaded += OnSceneScriptPlayerLoaded;
            SceneManager.LoadSceneAsync("scriptPlayer");
            // Logs when the load begins; the handler logs its end in the same format.
            Debug.Log("Spec_Per scriptPlayerへ遷移開始："+String.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
        })
        .Start();
    }
    void OnSceneScriptPlayerLoaded(Scene scene, LoadSceneMode mode)
    {
        // Undoes the loader's settings: input back on, loading UI off, CPU back to normal.
        inputEvent.stopUpdate = false;
        SingletonMonoBehaviour<OnLoadingUI>.Instance.Deactivate();
        SingletonMonoBehaviour<NS_CpuBoost>.Instance.RestoreToNormal();
        SceneManager.sceneLoaded -= OnSceneScriptPlayerLoaded;
        Debug.Log("Spec_Per scriptPlayerへ遷移終了："+String.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
    }

    // ----アセットのロードをしてからシーン遷移（語録, フロー, 達成率）
    void StartLoadAssetThenToOption()
    {
        LocalizedAssetMgr mgr = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance;

        cmd = new T_AnimCmd();
        cmd.OnStart(()=>
        {
            mgr.ReloadOptionAsset();//オプション画面
            mgr.ReloadCommonAsset();//セーブ画面
            // Same steps as the scriptPlayer loader except the CPU boost.
            inputEvent.stopUpdate = true;
            SingletonMonoBehaviour<OnLoadingUI>.Instance.Activate();
        })
        .Append(()=>{
            return mgr.IsOptionLoaded() && mgr.IsCommonLoaded();
        })
        .OnEnd(()=>{
            // Subscribed before the load starts; OnSceneOptionLoaded removes itself after one
            // call.
            SceneManager.sceneLoaded += OnSceneOptionLoaded;
            SceneManager.LoadSceneAsync("option");
        })
        .Start();
    }
    void OnSceneOptionLoaded(Scene scene, LoadSceneMode mode)
    {
        inputEvent.stopUpdate = false;
        SingletonMonoBehaviour<OnLoadingUI>.Instance.Deactivate();
        SceneManager.sceneLoaded -= OnSceneOptionLoaded;
    }


    // ----アセットのロードをしてからシーン遷移（探索済み事物)
    void StartLoadAssetThenToAlbum()
    {
        LocalizedAssetMgr mgr = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance;

        cmd = new T_AnimCmd();
        cmd.OnStart(()=>{
            // Album assets replace option assets here; every loader also reloads the common
            // assets.
            mgr.ReloadAlbumAsset(); //アルバム画面
            mgr.ReloadCommonAsset();//セーブ画面
            inputEvent.stopUpdate = true;
            SingletonMonoBehaviour<OnLoadingUI>.Instance.Activate();
        })
        .Append(()=>{
            return mgr.IsAlbumLoaded() && mgr.IsCommonLoaded();
        })
        .OnEnd(()=>{
            // Subscribed before the load starts; OnSceneAlbumLoaded removes itself after one call.
            SceneManager.sceneLoaded += OnSceneAlbumLoaded;
            SceneManager.LoadSceneAsync("album");
        })
        .Start();
    }
    void OnSceneAlbumLoaded(Scene scene, LoadSceneMode mode)
    {
        // Releases input and hides the loading UI that the album loader turned on.
        inputEvent.stopUpdate = false;
        SingletonMonoBehaviour<OnLoadingUI>.Instance.Deactivate();
        SceneManager.sceneLoaded -= OnSceneAlbumLoaded;
    }

}
