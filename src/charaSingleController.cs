/*
 * Drives one character portrait made of a body sprite, separately animated eye and mouth layers,
 * and up to two decoration sprites. SetFace asks assetLoader for a sprite set by face name and
 * puts frame 0 on the body. It builds a blink loop from frames 1 to 3 and a mouth loop from frames
 * 4 to 7. It then calls SetOption, which picks a decoration by matching the face name against the
 * table filled in the constructor. Each LateUpdate copies the body's colour and UIEffect settings
 * onto the eyes, mouth and visible decorations so the layers read as one image.
 * StartMouthAnimation shows the mouth loop while a matching voice plays, and SetFadeMaterial swaps
 * the eye and mouth layers to and from the TVNoise material.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIEffects;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Expects charaMain, charaEyes and charaMouth each to carry spriteBase and UIEffect, and the eye
/// and mouth objects also to carry imageAnimation. init fetches these with GetComponent, and later
/// code uses the results without null checks.
/// </summary>
public class charaSingleController : MonoBehaviour
{

    //参照するスプライト
    public GameObject charaMain;    //キャラ本体
    /// <summary>
    /// Drawn over charaMain. LateUpdate overwrites its colour and effect settings every frame, so
    /// set those on the body, not here.
    /// </summary>
    public GameObject charaEyes;    //目
    /// <summary>
    /// Visibility is driven by imageAnimation.show: StartMouthAnimation turns it on and checkVoice
    /// turns it off. Colour and effects follow the body like the eyes.
    /// </summary>
    public GameObject charaMouth;   //口
    /// <summary>
    /// Used only for decoration types 2 and 3. Needs spriteBase and UIEffect, since SetOption and
    /// LateUpdate fetch both.
    /// </summary>
    public GameObject optionL;      //左端装飾
    /// <summary>
    /// Used for decoration types 0 and 1. When active, it gets the body's raw colour and effect
    /// modes each frame in LateUpdate.
    /// </summary>
    public GameObject optionR;      //右端装飾
    /// <summary>
    /// SetOption only ever deactivates this object; no decoration type activates it.
    /// </summary>
    public GameObject optionUp;     //上部装飾（未実装）

    /// <summary>
    /// Cached by init. charaEyesSprite also serves as the marker SetFace checks to decide whether
    /// init still has to run.
    /// </summary>
    private spriteBase charaMainSprite;
    private spriteBase charaEyesSprite;
    private spriteBase charaMouthSprite;
    /// <summary>
    /// SetFace rebuilds their frame lists; the eye loop is shown on SetFace, the mouth loop only
    /// during voice playback.
    /// </summary>
    private imageAnimation charaEyesAnime, charaMouthAnime;

    /// <summary>
    /// The eye and mouth effects are slaves of charaMainEffect; any value written to them directly
    /// is replaced in the next LateUpdate.
    /// </summary>
    private UIEffect charaMainEffect, charaEyesEffect, charaMouthEffect;

    //キャラのインデックス
    private int charaIndex = -1;

    private string assetNameNow = "";
    public string GetAssetNameNow(){ return assetNameNow; }

    /// <summary>
    /// One decoration rule: a face name containing name gets the sprite optionName placed by type.
    /// </summary>
    private class OptionData
    {
        /// <summary>
        /// name is tested with string.Contains against the face name, so it matches anywhere in it.
        /// optionName is the key passed to assetLoader.getCharaOptionSprite.
        /// </summary>
        public string name, optionName;
        /// <summary>
        /// 0 puts the sprite on optionR with a middle anchor, 1 on optionR anchored right-middle, 2
        /// on optionL anchored left-middle, and 3 on optionL with a middle anchor; other values
        /// show nothing.
        /// </summary>
        public int type;
        public OptionData(string name, string optionName, int type)
        {
            this.name=name; this.optionName=optionName; this.type=type;
        }
    }
    /// <summary>
    /// Filled by the constructor and read only by SetOption. Order matters because the first entry
    /// whose name appears in the face name wins.
    /// </summary>
    List<OptionData> optionList=new List<OptionData>();

    // Start is called before the first frame update
    void Start()
    {
        // SetFace also calls init on its own if charaEyesSprite is still null, so SetFace may run
        // before Start.
        init();
    }

    //変数の初期化
    void init()
    {
        // Caches the three spriteBase components once so SetFace and LateUpdate avoid repeated
        // lookups.
        charaMainSprite = charaMain.GetComponent<spriteBase>();
        charaEyesSprite = charaEyes.GetComponent<spriteBase>();
        charaMouthSprite = charaMouth.GetComponent<spriteBase>();

        charaEyesAnime = charaEyes.GetComponent<imageAnimation>();
        charaMouthAnime = charaMouth.GetComponent<imageAnimation>();

        // Only the main effect is refetched later (in LateUpdate, if it becomes null); the eye and
        // mouth effects are trusted to live as long as this component.
        charaMainEffect = charaMain.GetComponent<UIEffect>();
        charaEyesEffect = charaEyes.GetComponent<UIEffect>();
        charaMouthEffect = charaMouth.GetComponent<UIEffect>();
    }

    /**	表情名に応じた立ち絵をセットする
     *	
     *	@param	string	name	表情名（空文字列なら目と口を非表示）
     *	@return	bool	立ち絵が見つかればtrue
     */
    public bool SetFace(string name)
    {
        // Covers a SetFace call arriving before Start has run, as when the object is configured
        // right after activation.
        if(charaEyesSprite==null){ init(); }

        //もし、空文字列ならば、何も表示しない

        if(name == "")
        {
            // Emptying the frame lists stops either layer from replaying the previous face if it
            // is shown again before the next SetFace.
            charaEyesAnime.imageList.Clear();
            charaMouthAnime.imageList.Clear();

            charaEyesSprite.gameObject.SetActive(false);
            charaMouthSprite.gameObject.SetActive(false);

            // No table entry name is contained in the empty string, so this only hides all
            // decorations and returns.
            SetOption("");

            // Counts as success even though the body sprite keeps whatever texture it had; only
            // the eyes, mouth and decorations disappear.
            return true;
        }

        //表情名から立ち絵のスプライト一式を取得する
        Sprite[] charaTexArray = assetLoader.getChara(name,out charaIndex);

        //見つからなかったときはnullが返る
        if(charaTexArray == null)
        { SetOption(""); return false; }

        //エラーは回避しておく
        charaEyesSprite.gameObject.SetActive(true);
        // Reactivates the layers that an earlier empty face name switched off; without this a
        // valid face after "" would show no eyes or mouth.
        charaMouthSprite.gameObject.SetActive(true);

        //テクスチャをセット
        charaMainSprite.SetTextureFromSprite(charaTexArray[0]);

        //目の動きをセット
        charaEyesAnime.imageList.Clear();
        // Builds a 30-frame loop in which the only movement is a six-frame blink. Open frame 1 is
        // shown for indices 0–14 and 21–29.
        for(int i = 0; i < 30; i++)
        {
            // Tracing the indices: i 15,16,17 give sprites 1,2,3 (closing), and i 18,19,20 give
            // 21-i = 3,2,1 (reopening). The array must hold at least indices 0 to 7, because the
            // mouth uses 4 to 7.
            if(i < 15)  //目が開いている
                charaEyesAnime.imageList.Add(charaTexArray[1]);
            else if(i < 18) //目を閉じる
                charaEyesAnime.imageList.Add(charaTexArray[i - 15 + 1]);
            else if(i < 21) //目を開ける
                charaEyesAnime.imageList.Add(charaTexArray[21 - i]);
            else    //目が開いている
                charaEyesAnime.imageList.Add(charaTexArray[1]);
        }

        // Called after the list is rebuilt so the animation restarts from the new frames instead
        // of an index into the old list.
        charaEyesAnime.SetDefault();    //デフォルトに変更
        charaEyesAnime.interval = 0.1f; //アニメーションの間隔
        // The eye loop starts at once; the mouth loop below is configured but not shown until
        // StartMouthAnimation.
        charaEyesAnime.show(true);      //表示を許可する

        //口の動きをセット
        charaMouthAnime.imageList.Clear();
        // Frames 4 to 7 form the mouth loop, which repeats in this order for as long as the mouth
        // is shown.
        charaMouthAnime.imageList.Add(charaTexArray[4]);
        charaMouthAnime.imageList.Add(charaTexArray[5]);
        charaMouthAnime.imageList.Add(charaTexArray[6]);
        charaMouthAnime.imageList.Add(charaTexArray[7]);
        charaMouthAnime.SetDefault();   //デフォルトに変更
        // show is not called here. StartMouthAnimation shows the mouth when a matching voice
        // starts, and checkVoice hides it when the voice ends.
        charaMouthAnime.interval = 0.1f; //アニメーションの間隔

        // Runs after the sprites are set, so a face name with no table match still shows a
        // complete face with no decoration.
        SetOption(name);

        return true;
    }

    /// <summary>
    /// nameを見てCharaOption（装飾）の左右をセットする
    /// </summary>
    private void SetOption(string name){

        // Everything is hidden first so a decoration from the previous face never stays when the
        // new face selects another slot or none.
        optionR.SetActive(false);
        optionL.SetActive(false);
        optionUp.SetActive(false);


        // -1 matches no branch below, but the early return on an empty optionName ends the method
        // before type is checked anyway.
        int type=-1;
        string optionName = "";

        // Linear search in list order that stops at the first hit. For example, a face name
        // containing C04C03S0 stops at that entry and yields C04C01S0_nuki with type 2.
        for(int i=0; i<optionList.Count; i++)
        {
            if(name.Contains(optionList[i].name))
            {
                type=optionList[i].type;
                optionName = optionList[i].optionName;
                break;
            }
        }
        // No entry matched, or the face name was empty; all decorations stay hidden.
        if(optionName == "")return;

        // The sprite is loaded once here and placed by whichever branch type selects.
        var s = assetLoader.getCharaOptionSprite(optionName);

        //0は中央固定（アンカーが中央にセットされる）
        if(type==0) 
        {
            // Type 0 uses the right-side object but centres it, so the sprite is not pinned to the
            // right edge.
            optionR.SetActive(true);
            var optionSprite = optionR.GetComponent<spriteBase>();
            optionSprite.SetTextureFromSprite(s);
            optionSprite.setAnchor(spriteBase.AnchorType.Middle);
        }
        //右端（右端座標）
        else if(type==1) 
        {
            // Type 1 anchors the sprite by its right-middle point on the right-side object.
            optionR.SetActive(true);
            var optionSprite = optionR.GetComponent<spriteBase>();
            optionSprite.SetTextureFromSprite(s);
            optionSprite.setAnchor(spriteBase.AnchorType.RightMiddle);
        }
        //左端（左端座標）
        else if(type==2) 
        {
            // Type 2 anchors the sprite by its left-middle point on the left-side object.
            optionL.SetActive(true);
            var optionSprite = optionL.GetComponent<spriteBase>();
            optionSprite.SetTextureFromSprite(s);
            optionSprite.setAnchor(spriteBase.AnchorType.LeftMiddle);
        }
        //左側の装飾を中央アンカーで表示
        else if(type==3) 
        {
            // Type 3 uses the left-side object with a centre anchor, mirroring type 0 on the other
            // slot.
            optionL.SetActive(true);
            var optionSprite = optionL.GetComponent<spriteBase>();
            optionSprite.SetTextureFromSprite(s);
            optionSprite.setAnchor(spriteBase.AnchorType.Middle);
        }
    }

    void LateUpdate()
    {

        // Derives the eye and mouth tint from the body alpha. With alpha 0.8 the colour becomes
        // (0.8, 0.8, 0.8, 0.8), and with alpha 0.5 it becomes (0.7, 0.7, 0.7, 0.5). Alpha of
        // exactly 0.7, or of 0.9 and above, passes the body colour through unchanged.
        Color now = charaMainSprite.color;
        //α値が0.9未満0.7より大きいならα値からグレー化させる
        if(now.a < 0.9f && now.a > 0.7f)
            now = new Color(now.a, now.a, now.a, now.a);

        //ここでグレー度が大きくなりすぎるのを制限しておく
        else if(now.a < 0.7f)
            now = new Color(0.7f, 0.7f, 0.7f, now.a);

        // Only the eyes and mouth get the greyed colour; the decorations below take the body's
        // unmodified colour.
        charaEyesSprite.color = now;
        charaMouthSprite.color = now;

        //charaMaineffectが消えたら再取得
        if(charaMainEffect == null)
            charaMainEffect = charaMain.GetComponent<UIEffect>();

        //キャラクターのエフェクトが無表示なら、他も無表示に
        if(charaMainEffect.effectMode == EffectMode.None)
            charaMainEffect.enabled = false;

        // The eye and mouth effects follow the body's enabled flag every frame, so disabling them
        // anywhere else lasts only until the next LateUpdate unless the body's effect is off as
        // well.
        charaEyesEffect.enabled = charaMainEffect.enabled;
        charaMouthEffect.enabled = charaMainEffect.enabled;


        // All six mode and factor values are copied each frame so the eye and mouth layers match
        // the body exactly during fades, tints or blurs applied to the body.
        charaEyesEffect.effectMode = charaMainEffect.effectMode;
        charaEyesEffect.effectFactor = charaMainEffect.effectFactor;
        charaEyesEffect.colorMode = charaMainEffect.colorMode;
        charaEyesEffect.colorFactor = charaMainEffect.colorFactor;
        charaEyesEffect.blurMode = charaMainEffect.blurMode;
        charaEyesEffect.blurFactor = charaMainEffect.blurFactor;

        charaMouthEffect.effectMode = charaMainEffect.effectMode;
        charaMouthEffect.effectFactor = charaMainEffect.effectFactor;
        charaMouthEffect.colorMode = charaMainEffect.colorMode;
        charaMouthEffect.colorFactor = charaMainEffect.colorFactor;
        charaMouthEffect.blurMode = charaMainEffect.blurMode;
        charaMouthEffect.blurFactor = charaMainEffect.blurFactor;

        //装飾のエフェクトを本体に合わせる
        if(optionR.activeSelf)
        {
            // Runs only while the decoration is active. Its UIEffect enabled flag is not
            // synchronised, only the modes and factors, and the components are looked up again on
            // every frame.
            optionR.GetComponent<spriteBase>().color = charaMainSprite.color;
            optionR.GetComponent<UIEffect>().effectMode = charaMainEffect.effectMode;
            optionR.GetComponent<UIEffect>().effectFactor = charaMainEffect.effectFactor;
            optionR.GetComponent<UIEffect>().colorMode = charaMainEffect.colorMode;
            optionR.GetComponent<UIEffect>().colorFactor = charaMainEffect.colorFactor;
            optionR.GetComponent<UIEffect>().blurMode = charaMainEffect.blurMode;
            optionR.GetComponent<UIEffect>().blurFactor = charaMainEffect.blurFactor;

        }
        // Same synchronisation for the left-side decoration.
        if(optionL.activeSelf)
        {
            optionL.GetComponent<spriteBase>().color = charaMainSprite.color;
            optionL.GetComponent<UIEffect>().effectMode = charaMainEffect.effectMode;
            optionL.GetComponent<UIEffect>().effectFactor = charaMainEffect.effectFactor;
            optionL.GetComponent<UIEffect>().colorMode = charaMainEffect.colorMode;
            optionL.GetComponent<UIEffect>().colorFactor = charaMainEffect.colorFactor;
            optionL.GetComponent<UIEffect>().blurMode = charaMainEffect.blurMode;
            optionL.GetComponent<UIEffect>().blurFactor = charaMainEffect.blurFactor;
        }


    }


    //TVフェードの挙動用関数
    public void SetFadeMaterial(int type)
    {
        // 43 is the only value that switches eyes and mouth to the TVNoise material loaded from
        // Resources; any other value restores them.
        if(type == 43)
        {
            charaEyesEffect.enabled = false;
            charaEyesSprite.material = Resources.Load<Material>("TVNoise");
            charaMouthEffect.enabled = false;
            charaMouthSprite.material = Resources.Load<Material>("TVNoise");
        }
        else
        {
            // Restores only when the eye material's name is TVNoise. Null returns the graphics to
            // their default material, and the mouth is assumed to be in the same state as the
            // eyes.
            if(charaEyesSprite.material.name == "TVNoise")
            {
                charaEyesEffect.enabled = false;
                charaEyesSprite.material = null;
                charaMouthEffect.enabled = false;
                charaMouthSprite.material = null;
            }
        }
    }

    /// <summary>
    /// Reads the file name as a prefix letter V followed by a two-digit index, so it expects at
    /// least three characters. For example, "V03..." parses "03" as 3 and animates only if SetFace
    /// last stored index 3 in charaIndex.
    /// </summary>
    public void StartMouthAnimation(string filename, int channel)
    {
        //ボイスファイルのみ対象
        if(filename[0] != 'V') return;

        //charaIndexのとこにインデックスが入ってるのでそこを見る
        string s = filename.Substring(1,2); //後半はインデックス
        // TryParse failing on a non-numeric pair simply ignores the file.
        int index = -1;
        if(!int.TryParse(s,out index))return;

        //指定されたキャラのものなら
        if(index == charaIndex)
        {
            // Stored in a field that checkVoice reads every frame; a later matching voice replaces
            // it, so any running check then follows the newer file.
            voiceName = filename;
            //アニメを開始
            charaMouthAnime.show(true);
            // Each matching voice starts its own coroutine; each one hides the mouth once the
            // current voiceName stops playing.
            StartCoroutine(checkVoice(channel));
        }
    }

    /// <summary>
    /// Name of the voice whose playback keeps the mouth loop visible; written by
    /// StartMouthAnimation, read by checkVoice.
    /// </summary>
    string voiceName = "";
    /// <summary>
    /// Polls SoundManager once per frame and hides the mouth as soon as the voice is no longer
    /// playing; if it is not playing on the first check, the mouth is hidden at once.
    /// </summary>
    private IEnumerator checkVoice(int channel)
    {
       
        //ボイスの再生を確認する
        while(SingletonMonoBehaviour<SoundManager>.Instance.IsThisVoicePlaying(voiceName))
        {
            // yield return null resumes on the next frame, so the check costs one call per frame
            // while the voice lasts.
            yield return null;
        }
        // Hides the mouth layer only. The frame list stays intact, so the next voice can show it
        // again without another SetFace.
        charaMouthAnime.show(false);
    }

        /// <summary>
        /// Fills the decoration table when the component instance is created, before Start. Each
        /// block of entries maps one range of face-name patterns to a single decoration sprite and
        /// type; the string values are used only as search keys and sprite names.
        /// </summary>
        public charaSingleController(){
    // This block and the two after it use type 0, a centred sprite on the right-side object; each
    // block shares one sprite name across all its entries.
    optionList.Add(new OptionData("C10B01S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B02S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B03S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B04S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B05S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B06S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B07S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B08S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B09S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B10S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B11S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B12S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B13S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B14S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B15S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B16S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B17S1","C10B01S1_nuki",0));
    optionList.Add(new OptionData("C10B18S1","C10B01S1_nuki",0));
    // Entries in this block all select C10B17S0_nuki, including the entry whose own name matches
    // that sprite's prefix.
    optionList.Add(new OptionData("C10B01S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B02S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B03S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B04S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B05S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B06S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B07S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B08S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B09S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B10S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B11S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B12S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B13S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B14S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B15S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B16S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B17S0","C10B17S0_nuki",0));
    optionList.Add(new OptionData("C10B18S0","C10B17S0_nuki",0));
    // Last type 0 block; from the next block on, the left-side object is used.
    optionList.Add(new OptionData("C10B01S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B02S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B03S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B04S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B05S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B06S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B07S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B08S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B09S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B10S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B11S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B12S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B13S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B14S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B15S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B16S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B17S2","C10B16S2_nuki",0));
    optionList.Add(new OptionData("C10B18S2","C10B16S2_nuki",0));
    // Type 2 blocks start here and run until the type 1 block; each sprite is anchored on the left
    // edge of optionL.
    optionList.Add(new OptionData("C05C01S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C02S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C03S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C04S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C05S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C06S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C07S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C08S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C09S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C10S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C11S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C12S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C13S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C14S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C15S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C16S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C17S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C18S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C19S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C20S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C21S2","C05C01S2_nuki",2));
    optionList.Add(new OptionData("C05C01S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C02S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C03S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C04S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C05S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C06S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C07S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C08S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C09S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C10S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C11S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C12S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C13S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C14S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C15S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C16S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C17S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C18S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C19S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C20S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C21S0","C05C20S0_nuki",2));
    optionList.Add(new OptionData("C05C01S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C02S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C03S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C04S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C05S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C06S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C07S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C08S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C09S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C10S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C11S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C12S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C13S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C14S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C15S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C16S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C17S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C18S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C19S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C20S1","C05C08S1_nuki",2));
    optionList.Add(new OptionData("C05C21S1","C05C08S1_nuki",2));
    // Type 2 continues; this block selects C05D03S0_nuki for every name in it.
    optionList.Add(new OptionData("C05D01S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D02S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D03S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D04S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D05S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D06S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D07S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D08S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D09S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D10S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D11S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D12S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D13S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D14S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D15S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D16S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D17S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D18S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D19S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D20S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D21S0","C05D03S0_nuki",2));
    optionList.Add(new OptionData("C05D01S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D02S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D03S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D04S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D05S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D06S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D07S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D08S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D09S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D10S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D11S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D12S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D13S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D14S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D15S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D16S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D17S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D18S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D19S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D20S2","C05D02S2_nuki",2));
    optionList.Add(new OptionData("C05D21S2","C05D02S2_nuki",2));
    // The only type 1 entries: the sprite sits on optionR anchored by its right-middle point.
    optionList.Add(new OptionData("C05E01S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E02S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E03S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E04S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E05S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E06S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E07S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E08S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E09S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E10S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E11S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E12S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E13S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E14S2","C05E01S2_nuki",1));
    optionList.Add(new OptionData("C05E01S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E02S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E03S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E04S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E05S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E06S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E07S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E08S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E09S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E10S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E11S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E12S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E13S1","C05E01S1_nuki",1));
    optionList.Add(new OptionData("C05E14S1","C05E01S1_nuki",1));
    // Last type 1 block, all selecting C05E05S0_nuki.
    optionList.Add(new OptionData("C05E01S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E02S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E03S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E04S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E05S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E06S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E07S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E08S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E09S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E10S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E11S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E12S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E13S0","C05E05S0_nuki",1));
    optionList.Add(new OptionData("C05E14S0","C05E05S0_nuki",1));
    // Type 3 blocks: the sprite sits on optionL with a centre anchor.
    optionList.Add(new OptionData("C05F01S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F02S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F03S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F04S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F05S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F06S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F07S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F08S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F09S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F10S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F11S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F12S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F13S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F14S2","C05F02S2_nuki",3));
    optionList.Add(new OptionData("C05F01S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F02S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F03S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F04S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F05S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F06S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F07S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F08S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F09S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F10S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F11S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F12S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F13S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F14S0","C05F06S0_nuki",3));
    optionList.Add(new OptionData("C05F01S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F02S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F03S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F04S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F05S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F06S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F07S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F08S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F09S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F10S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F11S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F12S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F13S1","C05F09S1_nuki",3));
    optionList.Add(new OptionData("C05F14S1","C05F09S1_nuki",3));
    // Type 3 continues; this block selects C05G01S2_nuki.
    optionList.Add(new OptionData("C05G01S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G02S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G03S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G04S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G05S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G06S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G07S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G08S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G09S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G10S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G11S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G12S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G13S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G14S2","C05G01S2_nuki",3));
    optionList.Add(new OptionData("C05G01S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G02S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G03S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G04S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G05S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G06S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G07S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G08S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G09S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G10S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G11S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G12S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G13S0","C05G08S0_nuki",3));
    optionList.Add(new OptionData("C05G14S0","C05G08S0_nuki",3));
    // From here to the end every entry is type 2 again; since all entry names are eight characters
    // and distinct, a face name matches more than one entry only if it contains several of these
    // patterns, and the earliest listed wins.
    optionList.Add(new OptionData("C04B01S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B02S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B03S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B04S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B05S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B06S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B07S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B08S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B09S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B10S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B11S2","C04B01S2_nuki",2));
    optionList.Add(new OptionData("C04B01S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B02S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B03S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B04S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B05S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B06S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B07S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B08S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B09S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B10S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B11S1","C04B05S1_nuki",2));
    optionList.Add(new OptionData("C04B01S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B02S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B03S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B04S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B05S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B06S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B07S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B08S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B09S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B10S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04B11S0","C04B05S0_nuki",2));
    optionList.Add(new OptionData("C04C01S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C02S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C03S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C04S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C05S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C06S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C07S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C08S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C09S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C10S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C11S0","C04C01S0_nuki",2));
    optionList.Add(new OptionData("C04C01S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C02S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C03S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C04S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C05S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C06S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C07S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C08S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C09S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C10S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C11S1","C04C01S1_nuki",2));
    optionList.Add(new OptionData("C04C01S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C02S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C03S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C04S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C05S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C06S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C07S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C08S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C09S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C10S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04C11S2","C04C01S2_nuki",2));
    optionList.Add(new OptionData("C04E01S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E02S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E03S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E04S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E05S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E06S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E07S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E08S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E09S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E10S2","C04E01S2_nuki",2));
    optionList.Add(new OptionData("C04E11S2","C04E01S2_nuki",2));
    // Type 2; this block selects C04E03S0_nuki.
    optionList.Add(new OptionData("C04E01S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E02S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E03S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E04S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E05S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E06S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E07S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E08S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E09S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E10S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E11S0","C04E03S0_nuki",2));
    optionList.Add(new OptionData("C04E01S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E02S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E03S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E04S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E05S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E06S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E07S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E08S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E09S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E10S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04E11S1","C04E03S1_nuki",2));
    optionList.Add(new OptionData("C04F01S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F02S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F03S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F04S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F05S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F06S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F07S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F08S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F09S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F10S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F11S0","C04F01S0_nuki",2));
    optionList.Add(new OptionData("C04F01S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F02S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F03S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F04S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F05S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F06S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F07S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F08S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F09S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F10S2","C04F01S2_nuki",2));
    optionList.Add(new OptionData("C04F11S2","C04F01S2_nuki",2));
    // Last block of the table; these entries are checked only after every entry above has failed
    // to match.
    optionList.Add(new OptionData("C04F01S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F02S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F03S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F04S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F05S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F06S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F07S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F08S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F09S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F10S1","C04F03S1_nuki",2));
    optionList.Add(new OptionData("C04F11S1","C04F03S1_nuki",2));

        }



}
