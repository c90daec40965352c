using UnityEngine;

/// <summary>
/// スクリプトファイルの読み込み
/// </summary>
public static class AsReader
{
    //SCRIPT/を含むフォルダ
    public static string basePath
    {
        get { return Application.streamingAssetsPath; }
    }
}
