/*
 * Fills the music room list: on the first enable it creates one block from bgmBlockPrefab for each
 * bgmList entry, sets it up with that entry's title and BGM key, and adds it under contentRoot in
 * list order. initFlag keeps later enables from adding the blocks again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アルバムの音楽部屋の制御
/// </summary>
public class AlbumMusicControl : MonoBehaviour
{
	public GameObject contentRoot;
	public GameObject bgmBlockPrefab;

	//BGM曲順
	private string[][] bgmList = new string[][]{
		new string[]{"闇の彼方に","BGM00"},
		new string[]{"胸いっぱいに朝靄を","BGM01"},
		new string[]{"きんいろのけしき","BGM02"},
		new string[]{"空と海を照らす太陽","BGM03"},
		new string[]{"三人寄れば？","BGM04"},
		new string[]{"震える背中","BGM05"},
		new string[]{"貝殻を耳に目を閉じて","BGM06"},
		new string[]{"あたたかなさざなみ","BGM07"},
		new string[]{"悠久の彼方から","BGM08"},
		new string[]{"水の囁き","BGM09"},
		new string[]{"瑠璃の宮処","BGM10"},
		new string[]{"残照","BGM11"},
		new string[]{"剣禅一如","BGM12"},
		new string[]{"竜攘虎搏","BGM13"},
		new string[]{"逆巻く波涛","BGM14"},
		new string[]{"暗黒淵","BGM15"},
		new string[]{"冷たい肌","BGM16"},
		new string[]{"海淵の玉座より立ち上がる一千の地獄","BGM17"},
		new string[]{"道征く死を越え","BGM18"},
		new string[]{"海つ波","BGM19"},
		new string[]{"沙羅双樹の花の色","BGM20"},
		new string[]{"誘水","BGM21"},
		new string[]{"水面まで","BGM22"},
		new string[]{"光射す場所 (BLUE Remix)","BGM23"},
		new string[]{"夏に咲いた日 (BLUE Remix)","BGM24"},
		new string[]{"高い空を見上げて (BLUE Remix)","BGM25"},
		new string[]{"風の回廊 (BLUE Remix)","BGM26"},
		new string[]{"ホンニャカモンマカ (BLUE Remix)","BGM27"},
		new string[]{"時の雫 (BLUE Remix)","BGM28"},
		new string[]{"蟠 (BLUE Remix)","BGM29"},
		new string[]{"古唄 (RED Original)","BGM30"},
		new string[]{"怒涛 (RED Original)","BGM31"},
		new string[]{"禍つ疾風 (RED Original)","BGM32"},
		new string[]{"昏き陽炎 (RED Original)","BGM33"},
		new string[]{"泡沫 (RED Original)","BGM34"},
		new string[]{"蟠 (RED Original)","BGM35"},
		new string[]{"Wheel of Fortune (RED Original)","BGM36"},
		new string[]{"ホンニャカモンマカ (RED Original)","BGM37"},
		new string[]{"廻る生命 (RED Original)","BGM38"},
		new string[]{"いつかのひかり (RED Original)","BGM39"}
	};

	/// <summary>
	/// Set after the first Setup; every later call, from OnEnable or directly, returns at once.
	/// </summary>
	bool initFlag = false;

	void OnEnable()
	{
		Setup();
	}

	public void Setup()
	{
		if(initFlag){
			return;
		}
		// Each entry is {title, key}, e.g. {"悠久の彼方から", "BGM08"}: the title is passed first and the
		// key second.
		for(int i=0;i<bgmList.Length;i++){
			GameObject bgmBlock = Instantiate(bgmBlockPrefab);
			bgmBlock.GetComponent<AlbumBGMBlock>().Setup(bgmList[i][0],bgmList[i][1]);
			// Parented after creation with its local position and scale kept, as the layout root
			// places it.
			bgmBlock.transform.SetParent(contentRoot.transform, false);
		}
		initFlag = true;
	}

	void Update(){

	}
}
