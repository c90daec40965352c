/*
 * Static loader for sprites, character sprite sets, audio clips and fade textures. Depending on
 * the name, it reads from the Resources folder, the LocalizedAssetMgr singleton, or asset bundle
 * files under StreamingAssets. Every bundle opened through LoadAssetBundle goes into one shared
 * static dictionary keyed by the lowercase file name alone. Later requests for that name reuse the
 * open bundle. The unload methods call Unload(true) on the chosen cached bundles and then rebuild
 * the dictionary. Keys starting with "bgm" are skipped by UnloadSpecific, UnloadAllAssetsExclude
 * and UnloadAllAssets. Only UnloadBgmAsset frees them, and getAudioClip runs it before opening
 * another bgm bundle.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

/// <summary>
/// アセットを読み込むクラス
/// </summary>
public static class assetLoader
{
    /// <summary>
    /// Last texture returned by getAFadeTexture; it is unloaded on the next call, so at most one
    /// fade texture is held here.
    /// </summary>
    private static Texture fadeTex = null;

    // アセットバンドルのキャッシュ
    private static Dictionary<String, AssetBundle> AssetBundleCache = new Dictionary<string, AssetBundle>();

    public delegate void AssetBundleCallBack(AssetBundle assetBundle);


    /// <summary>
    /// キャラのオプションのスプライトを返す
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static UnityEngine.Sprite getCharaOptionSprite(String name)
    {
        // Takes the second and third characters, so a name whose characters at index 1 and 2 are
        // "12" is looked up under CharacterPath/12/CharacterOptionPath; a name shorter than three
        // characters throws ArgumentOutOfRangeException.
        string characterNumber = name.Substring(1, 2);
        AssetBundle abCharaEntry = LoadAssetBundle(name, PathDef.CharacterPath + "/" + characterNumber + "/" + PathDef.CharacterOptionPath);
        if (abCharaEntry != null)
        {
            // The sprite is loaded by the caller's original name, while the bundle itself was
            // opened under the lowercased name.
            return abCharaEntry.LoadAsset<UnityEngine.Sprite>(name);
        }
        return null;
    }

    /// <summary>
    /// アセットバンドルから指定名のスプライトを返す
    /// </summary>
    /// <param name="name">ファイル名 / すべて小文字で返す</param>
    /// <returns>存在しなければnull</returns>
    public static UnityEngine.Sprite getSprite(String name)
    {
        // アセットバンドルの名称は小文字
        name = name.ToLower();

        // IndexOf(...) == 0 is a starts-with test; names beginning ef019 to ef023 come from the
        // language-specific common sprites and never reach Resources or bundles.
        if (name.IndexOf("ef019") == 0 || name.IndexOf("ef020") == 0 || name.IndexOf("ef021") == 0 ||
            name.IndexOf("ef022") == 0 || name.IndexOf("ef023") == 0)
        {
            // 多言語データから引く
            return SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetCommonSpriteByName(name);
        }

        // EDのイラストの場合は多言語対応素材から読む
        if (name.IndexOf("ed0") == 0)
        {
            return SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.LoadLocalizedSprite_end(name);
        }

        // The SYS folder under Resources is checked before any asset bundle, so a sprite there
        // hides a bundle of the same name.
        Sprite spt = Resources.Load<Sprite>("SYS/" + name);
        if (spt != null)
        {
            return spt;
        }

        // Subfolders are tried in list order and the first bundle that yields a sprite wins;
        // because the cache ignores the folder, a name already cached from an earlier folder is
        // returned on the first pass.
        for (var i = 0; i < PathDef.AssetBundleSubFolder.Count; i++)
        {
            String assetSubFolder = PathDef.AssetBundleSubFolder[i];
            spt = LoadAssetBundleSprite(name, assetSubFolder);
            if (spt != null)
            {
                return spt;
            }
        }
        // Last fallback is the character folder taken from characters 1–2 of the lowercased name;
        // names shorter than three characters throw here.
        string characterNumber = name.Substring(1, 2);
        spt = LoadAssetBundleSprite(name, PathDef.CharacterPath + "/" + characterNumber);
        if (spt != null)
        {
            return spt;
        }
        return null;
    }

    /// <summary>
    /// アセットバンドルを読み込む
    /// </summary>
    /// <param name="name">ファイル名 / すべて小文字で指定</param>
    /// <param name="folder">path</param>
    /// <returns></returns>
    public static AssetBundle LoadAssetBundle(string name, string folder)
    {
        // Lowercasing keeps cache keys and on-disk bundle names in one case, so "BGM01" and
        // "bgm01" share one entry.
        name = name.ToLower();
        String path = folder + "/" + name;
        if (path != null && path.Length > 0)
        {
            Debug.Log("アセット読み込み：" + path);

            AssetBundle ab = null;

            // A cache hit ignores the folder argument: the same name requested from two folders
            // returns whichever bundle was opened first.
            if (AssetBundleCache.ContainsKey(name))
            {
                ab = AssetBundleCache[name];
            }
            else
            {
                // Bundle file path is StreamingAssets/folder/name plus the bundle extension. Only
                // existing files are opened and cached, so a missing bundle is probed again on
                // every call and yields null.
                string abpath = Application.streamingAssetsPath + "/" + path + PathDef.AbExt;
                if (File.Exists(abpath))
                {
                    ab = AssetBundle.LoadFromFile(abpath);
                    AssetBundleCache.Add(name, ab);
                }
            }

            if (ab != null)
            {
                return ab;
            }
        }
        return null;
    }

    /// <summary>
    /// Loads the asset named like the bundle itself from that bundle, or null when no bundle file
    /// exists.
    /// </summary>
    private static UnityEngine.Sprite LoadAssetBundleSprite(string name, string folder)
    {
        AssetBundle ab = LoadAssetBundle(name, folder);
        if (ab != null)
        {
            return ab.LoadAsset<UnityEngine.Sprite>(name);
        }
        return null;
    }

    /// <summary>
    /// キャラのスプライトを読む
    /// </summary>
    /// <param name="name"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static UnityEngine.Sprite[] getChara(String name, out int index)
    {
        // アセットバンドルの名称は小文字
        name = name.ToLower();
        string characterNumber = name.Substring(1, 2);
        // The out index is set before the bundle check, so it is filled even when null is
        // returned; "05" parses to 5, and non-digit characters throw FormatException.
        index = int.Parse(characterNumber);
        AssetBundle abChara = LoadAssetBundle(name, PathDef.CharacterPath + "/" + characterNumber);
        if (abChara == null)
        {
            return null;
        }
        // Returns every sprite sub-asset stored under that name, such as all slices of one sheet.
        return abChara.LoadAssetWithSubAssets<UnityEngine.Sprite>(name);
    }

    public static UnityEngine.Texture getAFadeTexture(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        // アセットバンドルの名称は小文字
        name = name.ToLower();
        if (fadeTex != null)
        {
            // The previously returned texture is unloaded before the next load, so callers must
            // not keep using an earlier result.
            Resources.UnloadAsset(fadeTex);
            fadeTex = null;
        }
        fadeTex = Resources.Load<Texture>("AFade/" + name);
        return fadeTex;
    }

    public static UnityEngine.AudioClip getAudioClip(String name, string path)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        name = name.ToLower();
        // A name starting with "bgm" first frees every cached bgm bundle, so earlier music bundles
        // are released before the new one is opened.
        if (name.IndexOf("bgm") == 0)
        {
            UnloadBgmAsset();
        }
        AssetBundle ab = LoadAssetBundle(name, path);
        if (ab != null)
        {
            return ab.LoadAsset<UnityEngine.AudioClip>(name);
        }
        return null;
    }

    /// <summary>
    /// bgmのアセットを解放
    /// </summary>
    private static void UnloadBgmAsset()
    {
        if (AssetBundleCache.Count <= 0)
        {
            return;
        }
        foreach (string key in AssetBundleCache.Keys)
        {
            if (key.IndexOf("bgm") == 0)
            {
                AssetBundleCache[key].Unload(true);
            }
        }
        // The cache is rebuilt after the loop because removing entries inside the foreach would
        // throw InvalidOperationException; only entries whose bundle does not compare equal to
        // null are kept.
        AssetBundleCache = AssetBundleCache
                .Where(e => e.Value != null)
                .ToDictionary(e => e.Key, e => e.Value);
        // Frees loaded assets that nothing references anymore after the bundles were unloaded.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 指定のアセットを解放
    /// </summary>
    public static void UnloadSpecific(string name)
    {
        if (AssetBundleCache.Count <= 0)
        {
            return;
        }

        name = name.ToLower();

        foreach (var key in AssetBundleCache.Keys)
        {
            // Matching is exact against the lowercased name, bgm keys are never touched here, and
            // the loop stops at the first match.
            if (key.IndexOf("bgm") != 0 && key == name)
            {
                AssetBundleCache[key].Unload(true);
                break;
            }
        }
        AssetBundleCache = AssetBundleCache
                .Where(e => e.Value != null)
                .ToDictionary(e => e.Key, e => e.Value);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// リストを除いた全てアセットを解放
    /// </summary>
    public static void UnloadAllAssetsExclude(List<String> listExclude)
    {
        if (AssetBundleCache.Count <= 0)
        {
            return;
        }
        Debug.Log(AssetBundleCache.Count.ToString() + " assets to be released exclude");
        foreach (string key in AssetBundleCache.Keys)
        {
            if (key.IndexOf("bgm") != 0)
            {
                var bFind = false;
                foreach (var str in listExclude)
                {
                    // Comparison is case-sensitive, so exclude entries must be lowercase to match
                    // the cache keys; a null list throws once any non-bgm key is reached.
                    if (str == key)
                    {
                        bFind = true;
                        break;
                    }
                }
                if (!bFind)
                {
                    AssetBundleCache[key].Unload(true);
                }
            }
        }
        AssetBundleCache = AssetBundleCache
                .Where(e => e.Value != null)
                .ToDictionary(e => e.Key, e => e.Value);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// アセットを解放する
    /// </summary>
    public static void UnloadAllAssets()
    {
        if (AssetBundleCache.Count <= 0)
        {
            return;
        }
        // Counts all cached bundles, including bgm ones that this method leaves loaded.
        Debug.Log(AssetBundleCache.Count.ToString() + " assets to be released");
        foreach (string key in AssetBundleCache.Keys)
        {
            if (key.IndexOf("bgm") != 0)
            {
                AssetBundleCache[key].Unload(true);
            }
        }
        AssetBundleCache = AssetBundleCache
            .Where(e => e.Value != null)
            .ToDictionary(e => e.Key, e => e.Value);
        Resources.UnloadUnusedAssets();
    }
}
