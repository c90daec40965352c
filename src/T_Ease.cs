/*
 * Maps elapsed time to an eased progress value. StartEase resets time and value, stores the rate,
 * and picks a formula by type. Each Update advances normalized time by frame time times rate,
 * clamps it at 1 and marks the end, then recomputes the value that GetValueNow returns.
 */
using UnityEngine;
using System;

/*  等速度移動以外のイージング処理を実行する際に使用する処理
    クラス名：T_Ease
*/
public class T_Ease
{
    //値の現在参照値
    float valueNow;

    //現在の経過時間の割合
    float timeNow;

    //1.0f / total time
    float timeRate;

    //現在実行しているイージング処理が終了しているか
    bool isEaseEnd;

    //現在実行しているイージング処理
    Action func;

    //経過時間を更新
    public void Update (float deltaRate = 1f)
    {
        //終了済みの場合は処理を実行しない
        if(isEaseEnd) return;

        //経過時間を進める
        timeNow += Time.deltaTime * timeRate * deltaRate;
        // Clamping makes the last value the curve at t = 1, which is exactly 1 for every type
        // (back-out gives 1 + 0 + 0).
        if(timeNow >= 1.0f)
        {
            timeNow = 1.0f;
            isEaseEnd = true;
        }

        //選択された種類の関数を実行
        func();
    }

    //イージングの種類を設定する。
    public void StartEase (eType type, float inTime, float threshold = 1.70158f)
    {
        //値の初期化
        valueNow = 0;
        timeNow = 0;

        //今回の補間にかかる時間をセット
        if(inTime == 0.0f)
        {
            valueNow = 1;
            timeNow = 1;
            func = ()=>{};
            return;
        }
        // For example, a duration of 0.5 gives a rate of 2, so at about 60 frames per second t
        // rises about 0.033 per frame and ends after about 30 frames.
        timeRate = 1.0f / inTime;
        isEaseEnd = false;

        //指定したイージングの種類で処理
        switch(type)
        {
            //線形
            case eType.Linear :
            func = ()=>{
                valueNow = timeNow;
            };
            break;

            //EaseIn
            case eType.EaseIn :
            func = ()=>{
                valueNow = timeNow * timeNow;
            };
            break;

            //EaseOut
            case eType.EaseOut :
            func = ()=>{
                // This is 2t − t², for example t = 0.5 gives 0.75.
                valueNow = timeNow + timeNow-timeNow * timeNow;
            };
            break;

            //EaseInOut
            case eType.EaseInOut :
            func = ()=>{
                float mid = timeNow*timeNow;
                // This is 3t² − 2t³, for example t = 0.25 gives 0.15625 and t = 0.5 gives 0.5.
                valueNow = 3*mid - (timeNow+timeNow)*mid;
            };
            break;

            //EaseBackOut
            case eType.EaseBackOut :
            func = ()=>{
                float thre = threshold;
                float plus = thre+1.0f;
                float base_t = timeNow-1.0f;

                // With s = 1.70158 and u = t − 1, the value is 1 + (s+1)u³ + s·u². At t = 0.8 this
                // gives about 1.046, so the curve overshoots 1 before settling. Only this type
                // uses threshold.
                valueNow = 1+plus*Mathf.Pow(base_t, 3)+thre*Mathf.Pow(base_t, 2);
            };
            break;
        }
    }

    //イージングの値を取得
    public float GetValueNow ()
    {
        return valueNow;
    }

    //イージングが終了したか
    public bool IsEaseEnd ()
    {
        return isEaseEnd;
    }

    //Easingの種類
    public enum eType
    {
        Linear, EaseIn, EaseOut, EaseInOut, EaseBackOut,
    }
}
