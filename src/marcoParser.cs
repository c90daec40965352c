/*
 * Reads a #define file and splits each definition into tab-separated fields. Lines without a
 * parameter list go to constValue.AddConst as constants. Lines with one become marcoPart entries,
 * whose body commands may run on over following lines that end in a "\" field. getExtendedMarco
 * later matches a command name against the stored macros and returns the macro body with the
 * call's arguments substituted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;



//文字列置き換えで定義されたもの
public static class marcoParser
{

   static List<marcoPart> marcoSet = new List<marcoPart>();

   /// <summary>
   /// Returns the first macro whose name matches. It returns null when none matches, and
   /// extendMarco also returns null on a parameter count mismatch, so callers must check for null.
   /// </summary>
   static public List<string> getExtendedMarco(commandSet cmd)
    {//command半が定義されたマクロの名称に一致しているかチェック
     //コマンドに記載されたパラメータに置き換えを行う
        for (int ii = 0; ii < marcoSet.Count; ii++)
        {
            if(marcoSet[ii].marcoName == cmd.command)
            {
                return marcoSet[ii].extendMarco(cmd.para_list);
            }
        }
        return null;
    }


//通常の#define文字列の置き換えの場合は())が無いものがあるので補完してマクロ扱いにする
   static string  checkMarcoBrackets(string str)
    {
        int openIndex;
        int closeIndex;
        openIndex = str.LastIndexOf("(");
        closeIndex = str.LastIndexOf(")");

        if (openIndex < 0 && closeIndex < 0)
        {
            str = str + "()";
        }
        return str;
    }


    static public void initMarco(string path)
    {
        string[] lines = File.ReadAllLines(path);


            for (int ii = 0; ii < lines.Length; ii++)
            {

            int commentIndex;
            // This also cuts a "//" that appears inside a value, so the rest of that line is
            // dropped.
            commentIndex = lines[ii].IndexOf("//");
            if(commentIndex >= 0)
            {
                //コメント行をここで囲い込んで削除
                lines[ii] = lines[ii].Substring(0, commentIndex);
            }

            // Lines shorter than 8 characters cannot hold "#define " and are ignored.
            if (lines[ii].Length >= 8)
            {
//#defineの文字列であるかチェック
                if (lines[ii].Substring(0, 8) == "#define ")
                {
                    lines[ii] = lines[ii].Substring(8);
                    //タブ2行の場合は修正しておく
                    while ((lines[ii].Contains("\t\t")))
                    {
                        // Double tabs are collapsed so that Split produces no empty fields between
                        // the name and the value.
                        lines[ii] = lines[ii].Replace("\t\t", "\t");
                    }

                    string[] splitString;
                    splitString = lines[ii].Split('\t');

                    marcoPart marco = new marcoPart();

                    //２文字以上で改行がないかどうか
                    if ((splitString.Length > 1) && (splitString[splitString.Length - 1] != "\\"))
                    {
                        //()で囲まれているかどうか
                        if (splitString[0].LastIndexOf("(") <= 0)
                        {
                                //マクロではない普通の文字列置き換え
                            constValue.AddConst(splitString[0], splitString[1]);
                            continue;
                        }

                        //念の為対応できなかったものの対応
                        if(splitString[1].Contains("RGB(") && splitString[1][0] == 'R')
                        {//RGB()のマクロ
                            constValue.AddConst(splitString[0], splitString[1]);
                            continue;
                        }

                        //マクロコード
                        marco.addMainCmd(splitString[0]);

                        for (int jj = 1; jj < splitString.Length; jj++)
                        {
                            if (splitString[jj] != "")
                            {
                                marco.addSubCmd(splitString[jj]);
                            }
                        }
                    }
                    else
                    {//マクロなので括弧内を取得
                        // A name with no parentheses still gets a parameter list, so it is stored
                        // as a macro named by that text.
                        splitString[0] = checkMarcoBrackets((splitString[0]));

                        marco.addMainCmd(splitString[0]);

                        string[] splitStringTab = splitString;

                        // From the first line on, each line with a trailing "\" adds its fields and
                        // the next line is read, until one has no trailing "\" or the file ends.
                        while (true)
                        {
                            // Field 0 of each continuation line is skipped, so body text on those
                            // lines needs a leading tab. Those lines also skip comment stripping
                            // and tab collapsing, although empty fields are dropped.
                            if (splitStringTab[splitStringTab.Length - 1] == "\\")
                            {//改行状態
                                for (int jj = 1; jj < splitStringTab.Length; jj++)
                                {
                                    if (splitStringTab[jj] != "" && splitStringTab[jj] != "\\")
                                    {
                                        marco.addSubCmd(splitStringTab[jj]);
                                    }
                                }

                            }
                            else
                            {
                                break;
                            }
                            // Advancing ii here means the outer loop resumes after the last line
                            // consumed by the macro.
                            ii++;
                            // Past the end of the file, a single empty field stands in for the
                            // line, and it ends the loop.
                            splitStringTab = ii < lines.Length ? lines[ii].Split('\t') : new string[] { "" };
                        }
                        // Adds the body fields of the last line, which is the one without a
                        // trailing "\".
                        for (int jj = 1; jj < splitStringTab.Length; jj++)
                        {
                            if (splitStringTab[jj] != "")
                            {
                                marco.addSubCmd(splitStringTab[jj]);
                            }
                        }
                            //終了
                    }
                    marcoSet.Add(marco);
                }
            }
        }
    }
}

//#defineに記載されたマクロの具体的な解析
public class marcoPart
{
    /// <summary>
    /// The text before the last "(" in the main command, with spaces removed.
    /// </summary>
    public string marcoName;//マクロの名称

    /// <summary>
    /// Holds the main command including its parameter list, for example "MOVE(x,y)".
    /// </summary>
    string cmdBase;//変数が記載される行（括弧を含む）
    List<string> cmdSub = new List<string>();//本文字列

    public List<commandSet> subSet = new List<commandSet>();


//定義状態から解析状態に拡張する
    public List<string> extendMarco(List<string> para)
    {
        // Parameters come from the last "(" and ")" pair. For example, "MOVE(x,y)" gives the keys
        // x and y.
        int paraStart  = cmdBase.LastIndexOf("(");
        int paraEnd  = cmdBase.LastIndexOf(")");

        if (paraStart < 0 || paraEnd < 0)
            return null;

        string[] paraKey = cmdBase.Substring(paraStart + 1, paraEnd - paraStart-1).Replace(" ", "").Split(',');
        List<string> sendCommand = new List<string>();

        //定義された変数名が一致しない場合
        if (paraKey.Length != para.Count)
        {
            return null;
        }

    	//文字列が長いものから処理する
        for (int ii = 0; ii < paraKey.Length; ii++)
        {
            // Sorts the keys longest first and swaps the arguments in step, so a key such as "x"
            // cannot replace part of "xx" first. The caller's list is reordered in place.
            for(int jj =ii; jj < paraKey.Length; jj++)
            {
                if(paraKey[jj].Length > paraKey[ii].Length)
                {
                    string buffer;
                    buffer = paraKey[ii];
                    paraKey[ii] = paraKey[jj];
                    paraKey[jj] = buffer;

                    buffer = para[ii];
                    para[ii] = para[jj];
                    para[jj] = buffer;
                }
            }
        }

        for (int ii=0;ii<cmdSub.Count;ii++)
        {
            string str = cmdSub[ii];
            //関数名を除いてパラメータの置き換えを行う
             
            int argsStart,argsEnd;

            // The text before the first "(" is kept, so a function name is never replaced. With x
            // = 10 and y = 20, "SetPos(x,y)" becomes "SetPos(10,20)".
            argsStart =   str.IndexOf("(");
            argsEnd =   str.LastIndexOf(")");

            string keptPart = "";
            string replacePart = str;

            if (argsStart >= 0 && argsEnd >= 0)
            {//関数拡張部分以外の置換に移る
                keptPart = str.Substring(0, argsStart);
                replacePart = str.Substring(argsStart, (str.Length - argsStart));
            }

            for (int jj = 0; jj < paraKey.Length; jj++)
            {
                try
                {
                    // String.Replace throws ArgumentException for an empty key, and the catch
                    // below skips that key.
                    if (paraKey[jj] != para[jj])
                        replacePart = replacePart.Replace(paraKey[jj], para[jj]);
                }
                catch (Exception)
                {
                }
            
            }
            str = keptPart + replacePart;
            
            sendCommand.Add(str);
        }

        return sendCommand;
    }


    public void addMainCmd(string cmd)
    {
        // Spaces are removed before the name is cut out, so "MOVE (x, y)" gives the name "MOVE".
        cmd = cmd.Replace(" ","");
        cmdBase = cmd;

        int i = cmdBase.LastIndexOf("(");

        if (i >= 0)
        {
            marcoName = cmdBase.Substring(0, i);
        }
        else
            marcoName = "";
    }

    public void addSubCmd(string cmd)
    {
        // All spaces are removed, including spaces inside quoted text in the body.
        cmd = cmd.Replace(" ", "");
        cmdSub.Add(cmd);
    }
}
