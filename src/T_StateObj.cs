//Updateとを状態ごとに分けるクラス
public class T_StateObj
{
    //アクティブかどうかのフラグ
    protected bool isActivated;

    //通常Update処理。毎フレーム行われる
    public virtual void Update ()
    {
    }

    //通常Updateが終了した後に行われる後Update処理
    public virtual void PostUpdate ()
    {
    }

    //この状態に移行した際の初期化処理
    public virtual void Activate ()
    {
    }

    //この状態を抜ける際の終了処理
    public virtual void Deactivate ()
    {
    }
}
