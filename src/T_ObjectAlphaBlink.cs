/*
 * Pulses an Image's alpha with eased fades. It fades up to the base alpha, waits interval seconds,
 * fades down to zero, waits again, and repeats. The field vec selects the phase. When a phase's
 * easing ends, the other easing is restarted and the timer is rearmed. Both easings last 0.5
 * seconds, and their types are read in Awake.
 */
using UnityEngine;

//Objectをα値の上下変化で点灯する(点滅)処理
public class T_ObjectAlphaBlink : MonoBehaviour
{
    //点灯するターゲットのImage
    [SerializeField] UnityEngine.UI.Image img;

    //現在、点滅処理をしているか
    [SerializeField] bool okUpdate = true;
    
    //イージング処理の組み合わせ
    [SerializeField] T_Ease.eType easeInType;
    [SerializeField] T_Ease.eType easeOutType;

    //点灯している間隔
    [SerializeField] float interval;
    /// <summary>
    /// This starts at 0, so the first fade begins on the first updating frame.
    /// </summary>
    float timeInterval;

    //αの増減値
    float vec = 1.0f;

    //Easing処理ユーティリティ
    T_Ease easeIn = new T_Ease();
    T_Ease easeOut = new T_Ease();

    //ターゲットのα値の初期値
    float baseAlpha;

    //起動時処理
    void Awake ()
    {
        baseAlpha = img.color.a;

        easeIn.StartEase(easeInType, 0.5f, 1.70158f);
        easeOut.StartEase(easeOutType, 0.5f, 1.70158f);
    }

    //毎フレーム更新処理
	void Update ()
	{
        //更新しない場合は以降の処理を行わない
        if(!okUpdate) return;

        //タイマーを進める
        timeInterval -= Time.deltaTime;
        //タイマーの終了までは処理を行わない
        if(timeInterval > 0) return;
        
        //この値が正ならば
        if(vec >= 1.0f)
        {
            //baseAlphaまでイージングでα値を上げる。
			//イージングが完了したら、vecを負にする。
            easeIn.Update(1.0f);
            // This local shadows the phase field, which is why the phase is written through
            // this.vec.
            float vec = easeIn.GetValueNow();
            Color curCol = img.color;
            img.color = new Color(curCol.r, curCol.g, curCol.b, baseAlpha*vec);

            if(easeIn.IsEaseEnd())
            {
                //vecを-1にすることで「消えていく」動作へと変更する
                this.vec = -1;

                //使用するセットアップ
                easeOut.StartEase(easeOutType, 0.5f, 1.70158f);

                //タイマーのリセット
                timeInterval = interval;
            }
        }
        else
        {
            easeOut.Update(1.0f);
            float vec = easeOut.GetValueNow();
            Color curCol = img.color;
            // For example, base 0.8 with eased value 0.25 gives 0.6.
            img.color = new Color(curCol.r, curCol.g, curCol.b, baseAlpha*(1.0f-vec));

            if(easeOut.IsEaseEnd())
            {
                //vecを1にすることで「出現する」動作へと変更する
                this.vec = 1;
                
                //使用するセットアップ
                easeIn.StartEase(easeInType, 0.5f, 1.70158f);

                //タイマーのリセット
                timeInterval = interval;
                return;
            }
        }
    }

    //ターゲットのデフォルトの不透明度を変更する
    public void SetBaseAlpha (float a)
    {
        baseAlpha = a;
    }
    //即時でターゲットの不透明度を変更する
    public void ForceSetAlpha (float a)
    {
        Color col = img.color;
        img.color = new Color(col.r, col.g, col.b, a);
    }

    //アルファ値を変更（画像点滅）する処理を開始する
    public void StartUpdate (bool isIn = false)
    {
        okUpdate = true;
        // Only the phase is set. Neither that phase's easing nor the timer is restarted, so an
        // easing that already finished switches phase on the next updating frame.
        vec = (isIn)? 1:-1;
    }
    //アルファ値を変更（画像点滅）する処理を終了する
    public void StopUpdate ()
    {
        // Stopping leaves the alpha wherever it was.
        okUpdate = false;
    }
}
