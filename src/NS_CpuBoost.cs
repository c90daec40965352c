using UnityEngine;

/// <summary>
/// シーン読み込みの間だけCPUクロックを上げる処理。コンソール向けのもので、PC版には変更するクロックがないため何もしない。
/// </summary>
public class NS_CpuBoost : SingletonMonoBehaviour<NS_CpuBoost>
{
    //高速読み込みモードにする
    public void ActivateFastLoad()
    {
    }

    //通常のクロックに戻す
    public void RestoreToNormal()
    {
    }
}
