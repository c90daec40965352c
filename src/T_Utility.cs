/*
 * Splits an integer into decimal digits, least significant first, optionally padded with zeros to
 * a minimum length. For example, 305 gives {5, 0, 3}, and with fixedDigitNum 5 it gives {5, 0, 3,
 * 0, 0}. The power of ten is kept in a long so that it does not overflow near int.MaxValue. A
 * negative number yields only zeros.
 */
using UnityEngine;

//コーディングを楽にするための共通化処理
public class T_Utility
{
    //整数を第0～9桁までの値のアレイで返す
    public static int[] GetValueDigit (int num, int fixedDigitNum = 0)
    {
        //最低桁数を計算
        long tableDigit = 10;
        int digit = 1;
        while (tableDigit <= num)
        {
            tableDigit *= 10;
            digit     += 1;
        }

        //返却用のアレイを用意
        int[] arrayDigit = new int[((fixedDigitNum > digit)? fixedDigitNum:digit)];
        for (int idx = 0; idx < arrayDigit.Length; idx++)
        {
            arrayDigit[idx] = 0;
        }

        //値ごとに数値Numからアレイの指定数に変換していく
        long tempNum = num;
        for (int i = digit-1;i >= 0; --i)
        {
            tableDigit /= 10;
            arrayDigit[i] = Mathf.Clamp((int)(tempNum / tableDigit), 0, 9);
            tempNum %= tableDigit;
        }
        return arrayDigit;
    }
}
