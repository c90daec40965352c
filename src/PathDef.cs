using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// *.ab関係で使用するパス
/// </summary>
static class PathDef
{
    /// <summary>
    /// アセットバンドルのファイル名末尾に表記する拡張子
    /// </summary>
    public static readonly string AbExt = ".ab";
    /// <summary>
    /// 内部リソースパスの一部指定を行うためのパスで使用するほか、アセットバンドルの出力先でも使用
    /// </summary>

    static public readonly List<string> AssetBundleSubFolder = new List<string>{
        "BG",		// 背景
        "EV",		// イベント
        "IMG",		// 画像
        "thumbnail",
        "EFF",      // エフェクト
        "EX",			// 演出
    };
    /// <summary>
    /// 立ち絵（Chara以下に格納する）かオプションか
    /// </summary>
    static public readonly string CharacterPath = "Chara";
    /// <summary>
    /// Optional character assets sit under this sub folder rather than directly under
    /// CharacterPath.
    /// </summary>
    static public readonly string CharacterOptionPath = "Option";

    /// <summary>
    /// サウンドのパス
    /// </summary>
    static public readonly string BGMPath = "SOUND/BGM";
    /// <summary>
    /// Sound folders are passed with a clip name to assetLoader.getAudioClip, so these must match
    /// where the BGM, SE and voice assets actually live.
    /// </summary>
    static public readonly string SEPath = "SOUND/SE";
    static public readonly string VoicePathCh = "SOUND/VOICE/CH";
    static public readonly string VoicePathSys = "SOUND/VOICE/SYS";

}
