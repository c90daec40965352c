using UnityEngine;

/// <summary>
/// シーン読み込み中に表示するロード画面。LoadSceneAsyncの前に表示し、sceneLoadedで非表示にする。
/// </summary>
public class OnLoadingUI : SingletonMonoBehaviour<OnLoadingUI>
{
    //ロード中に表示するオブジェクト
    [SerializeField] GameObject loadingObj;

    //ロード画面を表示
    public void Activate()
    {
        loadingObj.SetActive(true);
    }

    //ロード画面を非表示
    public void Deactivate()
    {
        loadingObj.SetActive(false);
    }
}
