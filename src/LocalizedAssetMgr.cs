/*
 * Keeps the current language index and loads three groups of Addressable sprite lists for that
 * language: a common group, an option group and an album group. Each Reload method returns early
 * if its group is already loaded for the current language. Otherwise it releases the group's
 * handles, builds addresses from a base name, an optional platform suffix and a language suffix,
 * and starts asynchronous loads. Each completion callback stores its handle in the shared
 * dictionary and runs the group's check, which sets the loaded flag and language once every handle
 * is valid. Callers poll IsCommonLoaded, IsOptionLoaded or IsAlbumLoaded before looking sprites up
 * by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class LocalizedAssetMgr : SingletonMonoBehaviour<LocalizedAssetMgr>
{
    /// <summary>
    /// Index into eLanguage; the clamp and the wrap in SwitchToNextLanguage keep it between 0 and
    /// 3, and every address suffix and loaded-language check is derived from it.
    /// </summary>
    private int languageNow=0;

    /// <summary>
    /// The options and save data store these values as plain integers, so reordering the entries
    /// changes the language a stored index stands for.
    /// </summary>
    public enum eLanguage
    {
        ja_jp = 0,
        en_us,
        zh_cn,
        zh_tw,
    }


    AsyncOperationHandle<IList<Sprite>> handleCommon;
    /// <summary>
    /// All twelve keys are seeded with default handles so the indexer lookups in the Reload, Check
    /// and Release methods always find their key; a default handle reports IsValid false, so a list
    /// counts as missing until its load completes and is stored here. Common uses help_bot, menu,
    /// sousa, backlog_sousa and yes_no; option uses ed_list, word, flow_parts1, chara, option_01
    /// and aka_sl_parts1; album uses album1.
    /// </summary>
    Dictionary<string, AsyncOperationHandle<IList<Sprite>>> listMultiSpriteHandle = new Dictionary<string, AsyncOperationHandle<IList<Sprite>>>() {
        { "album1",                 default},
        { "help_bot",               default},
        { "ed_list",                default},
        { "word",                   default},
        { "flow_parts1",            default},
        { "chara",                  default},
        { "option_01",              default},
        { "aka_sl_parts1",          default},
        { "menu",                    default},
        { "sousa",                   default},
        { "backlog_sousa",          default},
        { "yes_no",                 default},
    };

    /// <summary>
    /// -1 never equals a clamped or wrapped languageNow, so the first Reload of each group always
    /// loads.
    /// </summary>
    private int commonloadedLanguage = -1;
    private int optionloadedLanguage = -1;
    private int albumloadedLanguage = -1;

    // Start is called before the first frame update
    void Start()
    {
    }

    public int GetLanguageIndexNow()
    {
        return languageNow;
    }

    public void LoadCommonAssetbyLanguageIndex(int lang)
    {
        // Out-of-range input is clamped rather than rejected: 7 becomes 3 (zh_tw) and -2 becomes 0
        // (ja_jp); ReloadCommonAsset then returns early if the common group is already loaded for
        // that index.
        languageNow = Mathf.Clamp(lang, (int)eLanguage.ja_jp, (int)eLanguage.zh_tw);
        ReloadCommonAsset();
    }

    public void SwitchToNextLanguage()
    {
        // Cycles 0, 1, 2, 3 and back to 0: from zh_tw the increment gives 4, which wraps to ja_jp.
        // Only the index and the saved option change here; nothing reloads until a Reload method
        // runs.
        languageNow++;

        if( languageNow> (int)eLanguage.zh_tw)
        {
            languageNow = (int)eLanguage.ja_jp;
        }

        //戻す場合は言語IDも戻す
        userDataUtil.optionSaveData.languageIdx = languageNow;

    }

    /// <summary>
    /// Maps languageNow to the suffix appended to every address: 1 gives "_us", 2 "_cn", 3 "_tw",
    /// and 0 or any other value falls to "_jp".
    /// </summary>
    private string GetLanguageExtend()
    {
        string res="_jp";

        switch ((eLanguage)languageNow)
        {
            case eLanguage.en_us:
                res = "_us";
                break;
            case eLanguage.zh_cn:
                res = "_cn";
                break;
            case eLanguage.zh_tw:
                res = "_tw";
                break;
            default:
                break;
        }

            return res;
    }

    /// <summary>
    /// Only the help_bot, sousa, backlog_sousa and option_01 addresses carry this suffix; for
    /// English the help address becomes "help_bot_pc_us".
    /// </summary>
    private string platformName = "_pc";

    //共通アセット
    //===============================================
    bool isCommonLoaded = false;
    public void ReloadCommonAsset()//複数の遷移の中から呼ばれる
    {
        //言語が変更になっているなら改めて読み直しをする、既に読み込んでいるなら何もしない
        if (commonloadedLanguage == languageNow && isCommonLoaded == true)
        {
            return;
        }

        //リリース処理
        ReleaseCommonAsset();

        //言語に対応するエクステンド
        string langEx = GetLanguageExtend();


        //共通画像（英語画像から参照しない場合）
        handleCommon = Addressables.LoadAssetsAsync<Sprite>("Common" + langEx, null);
        handleCommon.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            //全てのホストが読み込めているならTrueにする
            CheckIsAllCommonLoaded();
        };


        //最初に空のハンドルをセットする
        var hHelp = listMultiSpriteHandle["help_bot"];
        hHelp = Addressables.LoadAssetAsync<IList<Sprite>>("help_bot" + platformName + langEx);
        hHelp.Completed += (AsyncOperationHandle<IList<Sprite>> op)=>{
            listMultiSpriteHandle["help_bot"] = hHelp;
            CheckIsAllCommonLoaded();
        };

        //メニュー画像
        var hMenu = listMultiSpriteHandle["menu"];
        hMenu = Addressables.LoadAssetAsync<IList<Sprite>>("menu" + langEx);
        hMenu.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["menu"] = hMenu;
            CheckIsAllCommonLoaded();
        };


        //操作説明画像
        var hSousa = listMultiSpriteHandle["sousa"];
        hSousa = Addressables.LoadAssetAsync<IList<Sprite>>("sousa"+ platformName + langEx);
        hSousa.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["sousa"] = hSousa;
            CheckIsAllCommonLoaded();
        };


        //操作方法
        var hBack = listMultiSpriteHandle["backlog_sousa"];
        hBack = Addressables.LoadAssetAsync<IList<Sprite>>("backlog_sousa"+ platformName + langEx);
        hBack.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["backlog_sousa"] = hBack;
            CheckIsAllCommonLoaded();
        };

        //YesNo
        var hYesNo = listMultiSpriteHandle["yes_no"];
        hYesNo = Addressables.LoadAssetAsync<IList<Sprite>>("yes_no" + langEx);
        hYesNo.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["yes_no"] = hYesNo;
            CheckIsAllCommonLoaded();
        };
    }

    /// <summary>
    /// Runs once per completion; only the call that finds all six handles valid sets the flag, so
    /// the last load to finish marks the group loaded. The language recorded is languageNow at that
    /// moment, not when the loads started.
    /// </summary>
    void CheckIsAllCommonLoaded()
    {
        if(handleCommon.IsValid()==false)
        {
            return;
        }
        if (listMultiSpriteHandle["help_bot"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["menu"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["sousa"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["backlog_sousa"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["yes_no"].IsValid() == false)
        {
            return;
        }

            isCommonLoaded = true;
            commonloadedLanguage = languageNow;
    }

    public bool IsCommonLoaded()
    {
        return isCommonLoaded;
    }

    /// <summary>
    /// Releases only valid handles, so calling it before any load issues no release for the default
    /// handles. The dictionary entries stay in place until new completions overwrite them.
    /// </summary>
    private void ReleaseCommonAsset()
    {
        var hHelp = listMultiSpriteHandle["help_bot"];
        var hMenu = listMultiSpriteHandle["menu"];
        var hSousa = listMultiSpriteHandle["sousa"];
        var hBack = listMultiSpriteHandle["backlog_sousa"];
        var hYesNo = listMultiSpriteHandle["yes_no"];

        //操作画像のリリース
        if (handleCommon.IsValid()) Addressables.Release(handleCommon);
        if (hHelp.IsValid()) Addressables.Release(hHelp);
        if (hMenu.IsValid()) Addressables.Release(hMenu);
        if (hSousa.IsValid()) Addressables.Release(hSousa);
        if (hBack.IsValid()) Addressables.Release(hBack);
        if (hYesNo.IsValid()) Addressables.Release(hYesNo);

        isCommonLoaded = false;
    }





    //オプションアセット
    //===============================================
    bool isOptionLoaded = false;
    public void ReloadOptionAsset()//複数の遷移の中から呼ばれる
    {
        //言語が変更になっているなら改めて読み直しをする、既に読み込んでいるなら何もしない
        if (optionloadedLanguage == languageNow && isOptionLoaded == true)
        {
            return;
        }

        //リリース処理
        ReleaseOptionAsset();

        //言語に対応するエクステンド
        string langEx = GetLanguageExtend();


        var hEd = listMultiSpriteHandle["ed_list"];
        hEd = Addressables.LoadAssetAsync<IList<Sprite>>("ed_list" + langEx);
        hEd.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["ed_list"] = hEd;
            CheckIsAllOptionLoaded();
        };

        var hWord = listMultiSpriteHandle["word"];
        hWord = Addressables.LoadAssetAsync<IList<Sprite>>("word" + langEx);
        hWord.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["word"] = hWord;
            CheckIsAllOptionLoaded();
        };

        var hFlow = listMultiSpriteHandle["flow_parts1"];
        hFlow = Addressables.LoadAssetAsync<IList<Sprite>>("flow_parts1" + langEx);
        hFlow.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["flow_parts1"] = hFlow;
            CheckIsAllOptionLoaded();
        };

        var hChara= listMultiSpriteHandle["chara"];
        hChara = Addressables.LoadAssetAsync<IList<Sprite>>("chara" + langEx);
        hChara.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["chara"] = hChara;
            CheckIsAllOptionLoaded();
        };

        var hOption1 = listMultiSpriteHandle["option_01"];
        hOption1 = Addressables.LoadAssetAsync<IList<Sprite>>("option_01" + platformName + langEx);
        hOption1.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["option_01"] = hOption1;
            CheckIsAllOptionLoaded();
        };


        var hAka = listMultiSpriteHandle["aka_sl_parts1"];
        hAka = Addressables.LoadAssetAsync<IList<Sprite>>("aka_sl_parts1" + langEx);
        hAka.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["aka_sl_parts1"] = hAka;
            CheckIsAllOptionLoaded();
        };
    }

    /// <summary>
    /// Needs all six option lists; as with the common group, the last completion to arrive sets
    /// isOptionLoaded and records languageNow.
    /// </summary>
    void CheckIsAllOptionLoaded()
    {
        if (listMultiSpriteHandle["ed_list"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["word"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["flow_parts1"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["chara"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["option_01"].IsValid() == false)
        {
            return;
        }
        if (listMultiSpriteHandle["aka_sl_parts1"].IsValid() == false)
        {
            return;
        }

        isOptionLoaded = true;
        optionloadedLanguage = languageNow;
    }

    public bool IsOptionLoaded()
    {
        return isOptionLoaded;
    }

    private void ReleaseOptionAsset()
    {
        var hEd = listMultiSpriteHandle["ed_list"];
        var hWord = listMultiSpriteHandle["word"];
        var hFlow = listMultiSpriteHandle["flow_parts1"];
        var hChara = listMultiSpriteHandle["chara"];
        var hOpt01 = listMultiSpriteHandle["option_01"];
        var hAka= listMultiSpriteHandle["aka_sl_parts1"];

        //操作画像のリリース
        if (hEd.IsValid()) Addressables.Release(hEd);
        if (hWord.IsValid()) Addressables.Release(hWord);
        if (hFlow.IsValid()) Addressables.Release(hFlow);
        if (hChara.IsValid()) Addressables.Release(hChara);
        if (hOpt01.IsValid()) Addressables.Release(hOpt01);
        if (hAka.IsValid()) Addressables.Release(hAka);

        // Cleared even when no handle was valid, so the next ReloadOptionAsset always starts fresh
        // loads.
        isOptionLoaded = false;
    }


    bool isAlbumLoaded = false;
    /// <summary>
    /// Album group: a single list addressed as "album1" plus the language suffix, for example
    /// "album1_tw" when languageNow is 3.
    /// </summary>
    public void ReloadAlbumAsset()//複数の遷移の中から呼ばれる
    {
        //言語が変更になっているなら改めて読み直しをする、既に読み込んでいるなら何もしない
        if (albumloadedLanguage == languageNow && isAlbumLoaded == true)
        {
            return;
        }

        //リリース処理
        ReleaseAlbumAsset();

        //言語に対応するエクステンド
        string langEx = GetLanguageExtend();


        var hAlbum = listMultiSpriteHandle["album1"];
        hAlbum = Addressables.LoadAssetAsync<IList<Sprite>>("album1" + langEx);
        hAlbum.Completed += (AsyncOperationHandle<IList<Sprite>> op) =>
        {
            listMultiSpriteHandle["album1"] = hAlbum;
            CheckIsAllAlbumLoaded();
        };
    }


    void CheckIsAllAlbumLoaded()
    {
        if (listMultiSpriteHandle["album1"].IsValid() == false)
        {
            return;
        }

        isAlbumLoaded = true;
        albumloadedLanguage = languageNow;
    }

    public bool IsAlbumLoaded()
    {
        return isAlbumLoaded;
    }


    /// <summary>
    /// アルバムより先にオプションを読まないとマスターデータが流用できない
    /// </summary>
    public void ReleaseAlbumAsset()
    {
        var hAlbum = listMultiSpriteHandle["album1"];

        if (hAlbum.IsValid())
        {
            Addressables.Release(hAlbum);
        }

        isAlbumLoaded = false;
    }

    /// <summary>
    /// 名前で指定してスプライトを１枚検索して取り出す、名前間違いの場合は警告を出す
    /// </summary>
    /// <param name="name">スプライトの名前（画像の名前・ファイル名ではない）</param>
    /// <returns></returns>
    public Sprite GetCommonSpriteByName(string name)
    {
        // Linear search by sprite name over the common list; handleCommon.Result must already hold
        // the loaded list, so callers check IsCommonLoaded first. A miss logs a warning and
        // returns null, and with duplicate names the first match wins.
        foreach (Sprite t in handleCommon.Result)
        {
            if (t.name == name)
            {
                return t;
            }
        }

        Debug.LogWarning("指定Option画像はありません：" + name);
        return null;
    }

    /// <summary>
    /// 名前で指定してスプライトを１枚検索して取り出す、名前間違いの場合は警告を出す
    /// </summary>
    /// <param name="name">スプライトの名前（画像の名前・ファイル名ではない）</param>
    /// <returns></returns>
    public Sprite GetMultiSpriteByName(string multipleName, string name)
    {
        // multipleName must be one of the twelve seeded keys, or the Dictionary indexer throws
        // KeyNotFoundException; the stored handle must have completed for Result to hold its
        // sprites.
        var handle = listMultiSpriteHandle[multipleName];
        foreach (Sprite t in handle.Result)
        {
            if (t.name == name)
            {
                return t;
            }
        }

        Debug.LogWarning("マルチ " + multipleName + " に画像はありません：" + name);
        return null;
    }

    /// <summary>
    /// 画像の名前を指定してその名前と現在入っている言語に対応したローカライズ画像を読み込む。
    /// 「_jp」「_us」「_cn」「_tw」などのローカライズ文字列を含んだ画像ファイルが必要になる
    /// </summary>
    /// <param name="spriteName"></param>
    /// <returns></returns>
    AsyncOperationHandle<Sprite> handleSpriteEnd;
    /// <summary>
    /// Loads one sprite synchronously: WaitForCompletion blocks until the load finishes, so the
    /// sprite is returned from the same call. The suffix mapping repeats GetLanguageExtend, giving
    /// "title_cn" for spriteName "title" when languageNow is 2. Each call overwrites
    /// handleSpriteEnd, so ReleaseSpriteEnd reaches only the sprite from the latest call.
    /// </summary>
    public Sprite LoadLocalizedSprite_end(string spriteName)
    {
        //言語に対応するエクステンド
        string langEx = "_jp";
        switch ((eLanguage)languageNow)
        {
            case eLanguage.en_us:
                langEx = "_us";
                break;
            case eLanguage.zh_cn:
                langEx = "_cn";
                break;
            case eLanguage.zh_tw:
                langEx = "_tw";
                break;
        }

        handleSpriteEnd = Addressables.LoadAssetAsync<Sprite>(spriteName + langEx);
        handleSpriteEnd.WaitForCompletion();
        if (handleSpriteEnd.IsValid())
        {
            return handleSpriteEnd.Result;
        }
        else
        {
            return null;
        }

    }


    /// <summary>
    /// リリースする必要がある画像はャッシュ画像が切り替わった時にリリースしないと
    /// ぶっちりと画像が差し変わることになり違和感がある
    /// </summary>
    public void ReleaseSpriteEnd()
    {
        // Skips the release when no sprite has been loaded, since handleSpriteEnd then still holds
        // the default handle.
        if (handleSpriteEnd.IsValid())
        {
            Addressables.Release(handleSpriteEnd);
        }
    }

};
