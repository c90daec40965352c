using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// スクリプトファイル（.AS）の読み込み。
/// 一行が一命令：「*名前」はラベル、「名前(引数,...)」はコマンド、それ以外はメッセージ。「//」以降はコメント。
/// </summary>
public static class AsReader
{
    //SCRIPT/を含むフォルダ
    public static string basePath
    {
        get { return Application.streamingAssetsPath; }
    }

    //basePathからの相対パスのスクリプトを読み込む
    public static List<commandSet> Read(string path)
    {
        List<commandSet> res = new List<commandSet>();
        foreach (string raw in File.ReadAllLines(basePath + "/" + path))
        {
            string line = raw;
            int comment = line.IndexOf("//");
            if (comment >= 0)
            {
                line = line.Substring(0, comment);
            }
            line = line.Trim();
            if (line == "")
            {
                continue;
            }
            res.Add(Parse(line));
        }
        return res;
    }

    //一行を命令にする
    public static commandSet Parse(string line)
    {
        if (line.StartsWith("*"))
        {
            return new commandSet("", "", line.Substring(1));
        }
        int open = line.IndexOf("(");
        if (open > 0 && line.EndsWith(")") && System.Text.RegularExpressions.Regex.IsMatch(line.Substring(0, open), "^[A-Za-z_][A-Za-z0-9_.]*$"))
        {
            string args = line.Substring(open + 1, line.Length - open - 2).Replace(" ", "");
            // 引数なしの「()」は空文字列ひとつ（marcoParserの引数なしマクロと同じ数え方）
            return new commandSet(line.Substring(0, open), "", "", args.Split(','));
        }
        return new commandSet("", line, "");
    }
}
