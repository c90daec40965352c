/*
 * Keeps a table of #define names and resolves names or expressions to text or integers at run
 * time. AddConst builds each entry through constValueMarco.Setup, which calls back into
 * GetIntValue, so a definition can refer to names already added. GetIntValue tries each way in
 * turn: a plain integer, a table name, a user data variable, a "0x" hex literal, and finally an
 * operator-split expression with table names substituted, evaluated by StringCalculation. Failures
 * are logged and resolve to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

/// <summary>
/// 定数群クラス
/// </summary>
public static class constValue
{
    /// <summary>
    /// 定義文字列と数値がセットになったクラス
    /// </summary>

    static Dictionary<string, constValueMarco> constValueTable = new Dictionary<string, constValueMarco>();

//#define を読み込んだ時に呼び出す
    public static void AddConst(string name, string marcoString)
    {
        // The value is worked out before the duplicate check, so a repeated name is still parsed
        // even though it is then discarded.
        constValueMarco constValueData = new constValueMarco();

        constValueData.Setup(name, marcoString);
        // On a duplicate name, the first definition stays in the table.
        if (!constValueTable.ContainsKey(constValueData.name))
        constValueTable.Add(constValueData.name, constValueData);
    }

    //実行時にtemp番号から＃defineの内容を取り出す
    public static string GetMarcoString(string str)
    {
        // Looks in the table first and then in user data. An unknown name gives "".
        string ret = "";

        if(constValueTable.ContainsKey(str))
         ret = constValueTable[str].defString;
        else if (userDataUtil.contains(str))
        {
            ret = userDataUtil.getValue(str).ToString();
        }
        return ret;
    }

    //実行時にStringからIntを取得する
    public static int GetIntValue(string str)
    {
        int ret = 0;

        // Plain integers, including signed ones such as "-5", return at once without any lookup.
        if(int.TryParse(str,out ret))
        {
            return ret;
        }

        if (constValueTable.ContainsKey(str))
        {
            ret =   constValueTable[str].value;
        }
        else if(userDataUtil.contains(str))
        {
            ret = userDataUtil.getValue(str);
        }
        else if (str.StartsWith("0x") && int.TryParse(str.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out ret))
        {
            // Only a whole hex literal starting with "0x" is read here, by the condition; anything
            // else is an expression.
        }
        else
        {
            // Splits on the six operator and parenthesis characters and keeps each one as its own
            // token. For example, "A*(B+2)" becomes A, *, (, B, +, 2, ).
            List<string> listStr = new List<string>();

            char[] splitChars = { '+', '-', '*', '/', '(', ')' };

            string buffer = "";

            for (int ii = 0; ii < str.Length; ii++)
            {
                string symbol = "";

                for (int jj = 0; jj < splitChars.Length; jj++)
                {
                    if (str[ii] == splitChars[jj])
                    {
                        symbol += (splitChars[jj]).ToString();
                        break;
                    }
                }

                if (symbol != "")
                {//記号発見
                    if (buffer != "")
                    {
                        listStr.Add(buffer);
                    }

                    listStr.Add(symbol);

                    buffer = "";
                }
                else
                {
                    buffer += (str[ii]).ToString();
                }
            }

            if (buffer != "")
            {
                listStr.Add(buffer);
            }
            string expression = "";
            for (int ss = 0; ss < listStr.Count; ss++)
            {
                // Only table names are substituted here, not user data variables. With A = 3 and B
                // = 4, the expression becomes "3*(4+2)".
                if (constValueTable.ContainsKey(listStr[ss]))
                {
                    listStr[ss] = constValueTable[listStr[ss]].value.ToString();
                }

                expression += (listStr[ss]);
            }

            //RGB()は数値化しない
            if (expression.Length > 4 && expression[0] == 'R' && expression[1] == 'G' && expression[2] == 'B' && expression[3] == '(')
            {
                return 0;
            }

            try
            {
                // The calculator's string result is parsed as a float and truncated toward zero,
                // so "3.5" gives 3.
                ret = (int)float.Parse(StringCalculation.Calculation(expression));
            }
            catch (Exception e)
            {
                Debug.Log(e + ":定数化できないdefine = " + str);
                ret = 0;
            }
        }
        return ret;
    }
}


//txtに記述したdefineを格納する
public class constValueMarco
{
    int type; //1数値2文字列
    public string name;//
    /// <summary>
    /// Set by Setup, either directly from the text or through GetIntValue.
    /// </summary>
    public int value;//数値として使うなら数値こちらに変換後格納
    /// <summary>
    /// Keeps the raw definition text, parentheses included, for GetMarcoString.
    /// </summary>
    public string defString;//数値の名称


    //定数化
    public void Setup(string _name, string marcoString)
    {
        //名前の格納
        this.name = _name;
        this.defString = marcoString;
        string temp = marcoString;

        // Outer parentheses are stripped only when they are the only pair, so "(A)+(B)" keeps
        // its grouping.
        if (temp.StartsWith("(") && temp.EndsWith(")") && temp.LastIndexOf("(") == 0)
        {
            // With a single wrapping pair, for example "(10)" becomes "10" and parses directly.
            temp = temp.Replace("(", "");
            temp = temp.Replace(")", "");
        }

      // A plain integer is stored and the method returns without consulting the other constants.
      if (Int32.TryParse(temp, out this.value))
        {//TryParseで旧式の16進数はできないのか...
            return;
        }
        else
        {
            //Int32.TryParseに失敗した場合16進数、文字列、数式、といった情報で格納されるのでその取得を行う。

            //定数を置き換えた結果を数値変換
            this.value = constValue.GetIntValue(temp);
        }
    }
}
