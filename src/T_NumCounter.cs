/*
 * Animates a displayed integer toward a target. Each mode replaces the current T_AnimCmd.
 * StartEaseToTarget interpolates linearly over a duration, while StartAddToTarget adds a fixed
 * step each frame until the target is reached or passed. Update drives the command and writes the
 * truncated value into the Text only when it changed since the previous frame.
 */
using System;
using UnityEngine;

//数値カウント処理を実行
public class T_NumCounter : MonoBehaviour
{
    //数値を反映するUI
    [SerializeField] UnityEngine.UI.Text text;

    //カウンター開始時点の値
    [SerializeField] int presetDispNum;

    //金額システムを使用するか
    [SerializeField] bool useCoinAmount;

    //現在の値
    float now;
    //前に参照した値
    float old;

    //開始値
    float start;

    //差
    float diff;

    //最終的にはたどり着く値
    float dest;

    //追加量
    float add;

    //最終値にたどり着いたかどうかを判別する
    Func<bool> funcIsReached;

    //Easing実行クラス
    T_Ease ease;

    //アニメーション実行管理クラス
    T_AnimCmd cmd = new T_AnimCmd();

	void Start ()
	{
        // old starts at 0, so a nonzero preset is written on the first Update, while a preset of 0
        // leaves the text untouched until the value changes.
        now = presetDispNum;
	}

    //毎フレーム更新処理
	void Update ()
	{
        //アニメーション実行管理クラスを更新
        cmd.Update();

        //表示UIが登録されていない場合は処理を行わない
        if(text == null) return;

        // The value is written to the text when it changed since the last frame.
        if(now != old) text.text = ((int)now).ToString();

        //前回の値を記録
        old = now;
    }

    //現在の数値を取得
    public float GetValueNow ()
    {
        return now;
    }

    //現在の数値を設定
    public void SetValueNow (float value)
    {
        // The preset keeps only the integer part, while now keeps the exact value.
        presetDispNum = (int)value;
        now = value;
    }
    //現在の数値をリセットする
    public void ResetValue (float value = 0.0f)
    {
        // A command already running is not stopped, so it keeps writing now on later frames.
        now = value;
    }

    //アニメーションによる目的地までの値を処理
    public void StartEaseToTarget (float target, float inTime = 1.0f)
    {
        cmd = new T_AnimCmd();
        cmd
            .OnStart(()=>{
                // Start, target and difference are captured when the command starts, which is
                // inside the Start call at the end of this method.
                start = now;
                dest = target;
                diff = target-now;

                ease = new T_Ease();
                ease.StartEase(T_Ease.eType.Linear, inTime, 1.70158f);
            })
            .Append(()=>{
                ease.Update(1f);
                float vec = ease.GetValueNow();

                // For example, start 100, target 200 and value 0.3 give 130.
                now = start + vec*diff;

                return ease.IsEaseEnd();
            })
            .OnEnd(()=>{
                now = dest;
            })
            .Start();
    }
    
    //数値を直接加算する
    public void StartAddToTarget (float target, float addition = 1.0f)
    {
        //追加量が0ならば目的値に変更する
        if(addition == 0)
        {
            now = target;
            return;
        }

        //アニメーション管理クラスを生成
        cmd = new T_AnimCmd();

        //アニメーション管理クラスの登録
        cmd
            .OnStart(()=>{
                start = now;               //数値開始地点の確保
                dest = target;             //数値終了地点の確保
                diff = target-now;         //数値差の計算

                //目標値が開始値より大きければ
                if(dest > start)
                {
                    //加算終了時に実行する関数の登録(終了方向は+方向)
                    funcIsReached = ()=>{return now >= dest;};

                    //加算数値のセット
                    add = Mathf.Abs(addition);

                }
                else
                {
                    //加算終了時に実行する関数の登録(終了方向は-方向)
                    funcIsReached = ()=>{return now <= dest;};

                    //加算数値のセット
                    add = -Mathf.Abs(addition);
                }
            })
            .Append(()=>{
                //数値の加算処理
                now += add;
                
                //加算が終了したかを判定する関数を呼び出し
                bool isReached = funcIsReached();

                //加算が終了していれば、数値を出力
                if(isReached) now = dest;

                //アニメーション終了
                return isReached;
            })
            .OnEnd(()=>{
                now = dest;
            })
            .Start();
    }
}
