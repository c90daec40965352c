/*
 * Chooses a language folder from LocalizedAssetMgr's current language and searches it recursively
 * for a script file. findFile looks under AsReader.basePath/SCRIPT plus that folder for
 * "<scriptName>.AS". It returns the first hit as a path starting with "SCRIPT/", or an empty
 * string if nothing is found.
 */
using System;
using System.Linq;
using System.IO;

public static class scriptPathConverter
{
    public static string GetLocalizedPath()
    {
        // Japanese folder is the default for any language value not listed below.
        var assetLoadPath = "AS_ja_jp/AS/";
        var languageNow = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow();
        switch ((LocalizedAssetMgr.eLanguage)languageNow)
        {
            case LocalizedAssetMgr.eLanguage.en_us:
                assetLoadPath = "AS_en_us/AS/";
                break;
            case LocalizedAssetMgr.eLanguage.zh_cn:
                assetLoadPath = "AS_zh_cn/AS/";
                break;
            case LocalizedAssetMgr.eLanguage.zh_tw:
                assetLoadPath = "AS_zh_tw/AS/";
                break;
        }
        return assetLoadPath;
    }

    /// <summary>
    /// スクリプト名に対してファイルパスを返す。
    /// </summary>
    /// <param name="scriptName">スクリプト名</param>
    /// <returns>存在しなければ空の文字列を返す</returns>
    public static string findFile(string scriptName)
    {
        string playerPath = AsReader.basePath + "/SCRIPT/";
        string scriptPath = GetLocalizedPath();
        UnityEngine.Debug.Log("Spec_FindFile Directory.EnumerateFiles AS特定開始" + String.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
        // スクリプトの検索
        var scripts = Directory.EnumerateFiles(playerPath + scriptPath, scriptName + ".AS", SearchOption.AllDirectories);
        UnityEngine.Debug.Log("Spec_FindFile .ASファイル " + scriptName + " 検索終了" + String.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now));
        foreach (var scrp in scripts)
        {
            if (scrp.Contains(scriptName))
            {
                UnityEngine.Debug.Log("FOUND!");
                // Strips the base prefix: basePath/SCRIPT/AS_en_us/AS/ch1/x.AS becomes
                // SCRIPT/AS_en_us/AS/ch1/x.AS.
                return "SCRIPT/" + scrp.Substring(playerPath.Length);
            }
        }
        return "";
    }
}
