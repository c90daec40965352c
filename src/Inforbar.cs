using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面下部の一行ヘルプ。空文字列で消す。
/// </summary>
public class Inforbar : MonoBehaviour
{
    public GameObject textObj;

    public void SetInfoText(string text)
    {
        textObj.GetComponent<Text>().text = text;
    }
}
