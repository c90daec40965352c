/*
 * Plays a sprite flipbook on a SpriteRenderer or, when none is set, on a UI Image. StartPlay shows
 * frame 0 and resets the timer. Each Update adds scaled frame time and, once the current frame's
 * duration is reached, advances one frame. The duration comes from the fixed time or the per-frame
 * table. Leaving the last frame calls the end callback, then wraps when looping or stops
 * otherwise. Pause and Resume freeze the timer, and the setters swap sprites, timings and speed at
 * runtime.
 */
using UnityEngine;
using System;

//UnityのSpriteを使用したコマ送りアニメーションを再生する処理
public class T_SpriteFrameAnim : MonoBehaviour
{
    //スプライト表示に使用するImageクラス
    [SerializeField] UnityEngine.UI.Image image;

    //スプライト表示に使用するSpriteRendererクラス
    [SerializeField] SpriteRenderer renderer;

    //ループ処理を実行するか
    [SerializeField] bool isLoop;

    //固定時間でコマを切り替えるかどうか
    [SerializeField] bool useFixedTime;

    //起動時に再生を開始するかどうか
    [SerializeField] bool startImmediately;

    //コマ送りの速度
    float speedRate = 1.0f;

    //固定時間で切り替える時の間隔
    [SerializeField] float fixedTime;

    //各コマの切り替え時間
    [SerializeField] float[] frameTime;

    //コマ送りするスプライトのアレイ
    [SerializeField] Sprite[] spriteFrame;

    //現在のコマ
    int frameNow;

    //現在の経過時間
    float timeNow;

    //アニメーションが終了しているか
    bool isAnimEnd = true;

    //アニメーションを一時停止するかどうか
    bool isPause = false;

    //アニメーションが終了したときに実行する関数
    Action funcOnEnd = ()=>{};

    //起動直後処理
    void Awake ()
    {
        //起動時に再生する設定の場合は、アニメーションを開始する
        if(startImmediately) StartPlay();
    }

    //毎フレーム更新する処理
    public void Update ()
    {
        //アニメーションを一時停止しているか、アニメーションが終了しているか
        if(isPause || isAnimEnd) return;

        //タイマーを進める
        timeNow += Time.deltaTime * speedRate;

        //現在のコマの切り替え時間を参照
        float nowFrameTime = (useFixedTime)? fixedTime:frameTime[frameNow];
        // The timer resets to 0, dropping any excess, and at most one frame advances per Update.
        // Without fixed time, frameTime needs an entry for every sprite index.
        if(timeNow >= nowFrameTime)
        {
            //フレームタイマーのリセット
            timeNow = 0;
            
            //このフレームが最後のフレームの場合
            if(frameNow >= spriteFrame.Length-1)
            {
                //終了時の処理を実行
                funcOnEnd();

                //ループアニメーションではない場合は、以降の処理を行わない
                if(!isLoop)
                {
                    // A non-looping animation stays on its last sprite, and the end callback has
                    // already run once.
                    isAnimEnd = true; return;
                }
            }

            //フレームを進める
            frameNow = (frameNow + 1) % spriteFrame.Length;

            //SpriteRendererを使用している場合は、SpriteRendererを操作する
            if(renderer != null)
            {
                renderer.sprite = spriteFrame[frameNow];
                // The renderer takes priority, and returning here skips the Image.
                return;
            }

            //Imageを使用している場合は、Imageを操作する
            if(image != null)
            {
                image.sprite = spriteFrame[frameNow];
                // Resizing to the sprite's native size keeps frames of different sizes
                // undistorted.
                image.SetNativeSize();
            }
        }
    }

    //アニメーションの切り替え速度を設定する
    public void SetSpeedRate (float rate)
    {
        // For example, a rate of 2 halves each frame's duration, and 0 freezes the timer.
        speedRate = rate;
    }

    //アニメーション終了時の動作を設定する
    public void SetFuncOnEnd (Action func)
    {
        funcOnEnd = func;
    }

    //アニメーションを開始する
    public void StartPlay ()
    {
        //変数の初期化
        timeNow = 0;
        frameNow = 0;
        isAnimEnd = false;

        //SpriteRendererを使用している場合はSpriteRendererを操作する
        if(renderer != null)
        {
            renderer.sprite = spriteFrame[frameNow];
            return;
        }

        //Imageを使用している場合はImageを操作する
        if(image != null)
        {
            image.sprite = spriteFrame[frameNow];
            image.SetNativeSize();
        }
    }

    //アニメーションが終了したか
    public bool IsAnimEnd ()
    {
        return isAnimEnd;
    }

    //アニメーションの現在のフレームを返す
    public int GetFrameNow ()
    {
        return frameNow;
    }

    //ループアニメーションにするかどうか
    public void SetIsLoop (bool isLoop)
    {
        this.isLoop = isLoop;
    }

    //現在のアニメーションのスプライトアレイを参照する
    public Sprite[] GetSpriteFrame ()
    {
        return spriteFrame;
    }

    //アニメーションの画像スプライトを置き換える
    public void SetSpriteFrame (Sprite[] sprite)
    {
        // The current index and shown sprite are kept, and the new array is used from the next
        // advance.
        this.spriteFrame = sprite;
    }

    //アニメーションの切り替え時間を設定する
    public void SetFrameTime (float[] time)
    {
        this.frameTime = time;
        useFixedTime = false;
    }

    //アニメーションの切り替え時間を固定する
    public void SetFixedTime (float time)
    {
        this.fixedTime = time;
        // A time of 0 or less switches back to the per-frame table.
        useFixedTime = (time > 0);
    }

    //アニメーションを一時停止する
    public void Pause ()
    {
        isPause = true;
    }

    //一時停止したアニメーションを再開する
    public void Resume ()
    {
        isPause = false;
    }
}
