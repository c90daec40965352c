/*
 * Blinks an Image by toggling its alpha between zero and a remembered base alpha every interval
 * seconds while updating is on. Awake records the starting alpha as the base and arms the timer.
 * StopUpdate turns blinking off and restores the base alpha.
 */
using UnityEngine;

//Image画像のα値を切り替えて、点滅などを行う。
public class T_ImageAlphaSwap : MonoBehaviour
{
    //α値を切り替えを行うターゲットのImageクラス
    [SerializeField] UnityEngine.UI.Image img;

    //α値を切り替えを行うかどうかのフラグ
    [SerializeField] bool okUpdate;

    //α値を切り替える間隔
    [SerializeField] float interval = 0.5f;
    /// <summary>
    /// This is a countdown in seconds, refilled from interval after each toggle.
    /// </summary>
    float timeInterval;

    //画像の最初のα値
    float baseAlpha = 1;
    
    //起動後処理
    void Awake ()
    {
        //画像のα値を記憶
        baseAlpha = img.color.a;
        //タイマーをリセット
        timeInterval = interval;
    }

    //毎フレームのα値を切り替え処理
    void Update ()
    {
        //α値を切り替えない場合は、処理を行わない
        if(!okUpdate) return;

        //タイマーを進める。切り替え時間に達しない場合は処理を行わない
        timeInterval -= Time.deltaTime;
        if(timeInterval > 0) return;

        //α値を切り替える。不透明度を切り替える
        Color curCol = img.color;
        // Any alpha above zero becomes 0, and zero becomes the base. For example, a base of 0.6
        // with interval 0.5 shows the image for half a second and hides it for half a second.
        float vec = (curCol.a>0.0f)? 0.0f:baseAlpha;
        img.color = new Color(curCol.r, curCol.g, curCol.b, vec);

        //タイマーをリセットする
        timeInterval = interval;
    }

    //画像のデフォルトのα値を設定する
    public void SetBaseAlpha (float a)
    {
        baseAlpha = a;
    }

    //α処理値を強制的に設定する
    public void ForceSetAlpha (float a)
    {
        Color col = img.color;
        img.color = new Color(col.r, col.g, col.b, a);
    }

    //α値を切り替える更新処理を開始する
    public void StartUpdate ()
    {
        okUpdate = true;
        // Refilling the countdown makes the first toggle come a full interval after starting.
        timeInterval = interval;
    }

    //α値を切り替える更新処理を停止する
    public void StopUpdate ()
    {
        okUpdate = false;
        Color col = img.color;
        img.color = new Color(col.r, col.g, col.b, baseAlpha);
    }

    //α値を切り替えるタイマーの間隔を設定する
    public void SetInterval (float interval)
    {
        this.interval = interval;
        // The countdown is also reset, so the new interval applies from now rather than after the
        // current wait.
        this.timeInterval = interval;
    }
}
