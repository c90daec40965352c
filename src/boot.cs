/*
 * Runs at startup. A one-time static setup sets the resolution and parses six macro header files
 * from StreamingAssets. Start then loads system and option save data, registers start keywords,
 * applies volume settings, and begins a logo sequence. The sequence waits for the localized asset
 * manager, fades the logo in, holds it, fades it out, shows a loading UI, and waits for common
 * assets. It then loads the Title scene asynchronously and hides the loading UI when a scene
 * finishes loading.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

//ゲーム起動時間に呼び出す処理。キーワードセーブデータや、オプションセーブデータのロードを行う。
public class boot : MonoBehaviour
{
    //起動時の初期化処理が一度でも実行されたか
    static bool wasInitAS;

    //ロゴ表示に用いるオブジェト
    [SerializeField] Image imgLogo;

    //起動時の静的な（読み込んだシーンを削除しても処理に影響のない）初期化処理
    public static void BootInit()
    {
        //１度でも実行されていれば以降の処理を行わない
        if (wasInitAS)
        {
            // The static flag persists across scene loads, so later boot objects skip the
            // resolution change and parsing.
            return;
        }

        //ウィンドウサイズを調整
        Screen.SetResolution(1920, 1080, true);
        //解析を行う
        marcoParser.initMarco(Application.streamingAssetsPath + "/SCRIPT/SYS/def.h");
        marcoParser.initMarco(Application.streamingAssetsPath + "/SCRIPT/SYS/BGM.h");
        marcoParser.initMarco(Application.streamingAssetsPath + "/SCRIPT/SYS/SEDATA.h");
        marcoParser.initMarco(Application.streamingAssetsPath + "/SCRIPT/SYS/macros.h");
        marcoParser.initMarco(Application.streamingAssetsPath + "/SCRIPT/SYS/Scr_Flag.h");
        marcoParser.initMarco(Application.streamingAssetsPath + "/SCRIPT/SYS/u_macro.h");

        //「初期化処理は行われた」フラグを有効にし、起動時の初期化処理は行わないように
        wasInitAS = true;
    }

    //起動時処理
    void Start()
    {
        //初期化
        BootInit();

        //システムセーブデータのロード
        userDataUtil.loadSystemData();

        //オプションセーブデータのロード
        userDataUtil.loadOption();

        //スキップ用キーワードの登録
        userDataUtil.addStartKeyword();

        //サウンドシステムの初期化
        SingletonMonoBehaviour<SoundManager>.Instance.UpdateSettingVolume();

        //シーンを移動
        StartToTitle();
    }

    IEnumerator show() {
        yield return null;
        SceneManager.LoadScene("Title");
    }

	/// <summary>
	/// A field initializer gives Update a command before StartToTitle replaces it.
	/// </summary>
	T_AnimCmd cmd = new T_AnimCmd();

    //毎フレーム更新処理
	void Update ()
	{
        cmd.Update();
	}

	//タイトル表示
	void StartToTitle ()
	{
		T_Ease ease = new T_Ease();
		float timeNow = 0;

		cmd = new T_AnimCmd();
		cmd
			.OnStart(()=>{
                //何もしない
			})
			//多国語アセットのロードが完了するまで待つ
			.Append(()=>{
				// The instance is checked each frame, and the language load and first fade start
				// on the frame it exists.
				if(LocalizedAssetMgr.Instance != null)
				{
					//ロゴフェードを開始
					ease.StartEase(T_Ease.eType.Linear, 0.5f);
					//多国語アセット読み込み開始
					LocalizedAssetMgr.Instance.LoadCommonAssetbyLanguageIndex(userDataUtil.optionSaveData.languageIdx);
					return true;
				}
				return false;
			})
			//ロゴをフェードイン
			.Append(()=>{
				ease.Update();
				float vec = ease.GetValueNow();

				var curCol = imgLogo.color;
				curCol.a = vec;
				imgLogo.color = curCol;

				// The linear value reaches exactly 1 because T_Ease clamps time at 1.
				return vec >= 1.0f;
			})
			//Timer
			.Append(()=>{
				timeNow += Time.deltaTime;

				// The logo is held for 3 seconds, and the easing is restarted at that moment for
				// the fade-out.
				bool isTimeFinished = timeNow >= 3.0f;
				if(isTimeFinished) ease.StartEase(T_Ease.eType.Linear, 0.5f);
				return isTimeFinished;
			})
			//ロゴをフェードアウト
			.Append(()=>{
				ease.Update();
				float vec = ease.GetValueNow();

				var curCol = imgLogo.color;
				curCol.a = 1.0f - vec;
				imgLogo.color = curCol;

				bool isFinished = vec >= 1.0f;
				if(isFinished) {
					curCol.a = 0f;
					imgLogo.color = curCol;
					// The loading UI appears only after the logo is fully transparent.
					OnLoadingUI.Instance.Activate();
				}
				
				return isFinished;
			})
			.Append(()=>{
				return LocalizedAssetMgr.Instance.IsCommonLoaded();
			})
			.OnEnd(()=>{
				//シーンをロード
				SceneManager.sceneLoaded += OnSceneLoaded;
				SceneManager.LoadSceneAsync("Title");
			})
			.Start();
	}

    //読み込んだシーンが切り替わった場合に非アクティブ化
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
		//ロード画面を非アクティブに
		OnLoadingUI.Instance.Deactivate();

        //シーンが切り替わった際には不要になるので削除
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
