using System;

/// <summary>
/// 数式文字列の計算。数値、+ - * /、括弧、演算子の後の単項マイナスを扱い、割り算は浮動小数点で行う。
/// 解釈できない文字列は例外を投げる。
/// </summary>
public static class StringCalculation
{
    public static string Calculation(string str)
    {
        int pos = 0;
        double res = Expression(str, ref pos);
        if (pos != str.Length)
        {
            throw new FormatException("計算できない式: " + str);
        }
        return res.ToString();
    }

    //加減算
    static double Expression(string str, ref int pos)
    {
        double res = Term(str, ref pos);
        while (pos < str.Length && (str[pos] == '+' || str[pos] == '-'))
        {
            char op = str[pos++];
            double rhs = Term(str, ref pos);
            res = (op == '+') ? res + rhs : res - rhs;
        }
        return res;
    }

    //乗除算
    static double Term(string str, ref int pos)
    {
        double res = Factor(str, ref pos);
        while (pos < str.Length && (str[pos] == '*' || str[pos] == '/'))
        {
            char op = str[pos++];
            double rhs = Factor(str, ref pos);
            res = (op == '*') ? res * rhs : res / rhs;
        }
        return res;
    }

    //数値、括弧、単項マイナス
    static double Factor(string str, ref int pos)
    {
        if (pos < str.Length && str[pos] == '-')
        {
            pos++;
            return -Factor(str, ref pos);
        }
        if (pos < str.Length && str[pos] == '(')
        {
            pos++;
            double res = Expression(str, ref pos);
            if (pos >= str.Length || str[pos] != ')')
            {
                throw new FormatException("括弧が閉じていない式: " + str);
            }
            pos++;
            return res;
        }
        int start = pos;
        while (pos < str.Length && (char.IsDigit(str[pos]) || str[pos] == '.'))
        {
            pos++;
        }
        return double.Parse(str.Substring(start, pos - start), System.Globalization.CultureInfo.InvariantCulture);
    }
}
