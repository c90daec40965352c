using System.Collections.Generic;

/// <summary>
/// 分岐図の検索。章のマスはそのスクリプトで、章のないマスは同じブロックの章のどれかで既読・プレイ中を判定する。
/// </summary>
public static class FlowDataSub
{
    //スクリプト名（"xxx.AS"）の章があるブロック。見つからなければ-1
    public static void findBlockByName(string scriptName, out int bx, out int by)
    {
        bx = -1;
        by = -1;
        foreach (FlowData.ChapterTitleData data in FlowData.chapterList)
        {
            if (data.scriptName + ".AS" == scriptName)
            {
                bx = data.blockCol - 1;
                by = data.blockRow - 1;
                return;
            }
        }
    }

    //マスに関わる章のスクリプト名（"xxx.AS"）
    static List<string> cellScripts(int bx, int by, int cx, int cy)
    {
        List<string> res = new List<string>();
        FlowData.ChapterTitleData chapter = FlowData.getChapterData(by + 1, bx + 1, cy + 1, cx + 1);
        if (chapter != null)
        {
            res.Add(chapter.scriptName + ".AS");
            return res;
        }
        foreach (FlowData.ChapterTitleData data in FlowData.chapterList)
        {
            if (data.blockRow == by + 1 && data.blockCol == bx + 1)
            {
                res.Add(data.scriptName + ".AS");
            }
        }
        return res;
    }

    public static bool isReadedAs(int bx, int by, int cx, int cy)
    {
        foreach (string script in cellScripts(bx, by, cx, cy))
        {
            if (userDataUtil.isReaded(script))
            {
                return true;
            }
        }
        return false;
    }

    //今回のプレイで通ったマスならその種類（picTableの行）を、そうでなければ0を返す
    public static int isWorkedAs(List<string> played, int bx, int by, int cx, int cy, int type)
    {
        foreach (string script in cellScripts(bx, by, cx, cy))
        {
            if (played.Contains(script))
            {
                return type;
            }
        }
        return 0;
    }
}
