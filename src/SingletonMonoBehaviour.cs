using UnityEngine;

/// <summary>
/// シングルトンの基底クラス。シーン上にある生きたインスタンスを探して返し、存在しない間はnullを返す。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // 破棄済み、またはまだ探していない場合はシーンから探し直す
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
