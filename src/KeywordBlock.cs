using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用語一覧の一行。クリックで用語の詳細を開く。
/// </summary>
public class KeywordBlock : MonoBehaviour
{
    public GameObject textObj;
    //未読の用語に付けるマーク
    public GameObject newMark;

    private int dataIndex;
    private int group;
    private Action<int, int, bool> callback;

    //stateは0が未読、1が既読
    public void Setup(string showName, int index, int groupIndex, int state, Action<int, int, bool> cb)
    {
        textObj.GetComponent<Text>().text = showName;
        newMark.SetActive(state == 0);
        dataIndex = index;
        group = groupIndex;
        callback = cb;
    }

    public int GetIndex()
    {
        return dataIndex;
    }

    //ボタンから呼ばれる
    public void click()
    {
        callback(dataIndex, group, true);
    }
}
