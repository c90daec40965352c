/*
 * Debug panel that lists the script files recorded in the single save data and every key and value
 * in the single data table. Update rebuilds a list only when its count differs from the last count
 * seen. A change that keeps the count is not shown until the count changes or ClearAllTextContent
 * resets the counters.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//変数管理デバッガー
public class dbg_ReadedScriptAndFlag : SingletonMonoBehaviour<dbg_ReadedScriptAndFlag>
{
    //UI参照
    [SerializeField] Text textReadedScript;           //読み込んだスクリプト一覧テキスト
	[SerializeField] Text textFlag;                   //取得したフラグ一覧テキスト

    //台本、フラグ個数管理用変数
	int  numScript = -1;    //台本個数数
	/// <summary>
	/// Starting at −1 makes the first Update build both lists, even when they are empty.
	/// </summary>
	int  numFlag = -1;      //フラグ個数

    //初期化処理
    void Start ()
    {
    }

    //毎フレーム更新処理
	void Update ()
	{
		userDataUtil.ScriptSaveData data = userDataUtil.singleSaveData;


		if (numScript != data.scriptFile.Count)   //台本の数に変更があれば
		{
			UpdateScript(data.scriptFile);         //台本一覧テキストを更新
			numScript = data.scriptFile.Count;           //台本数を更新
		}
		if (numFlag != userDataUtil.SingleDataTable.Count)     //フラグの数に変更があれば
		{
			UpdateFlag();                           //フラグ一覧テキストを更新
            numFlag = userDataUtil.SingleDataTable.Count;             //フラグ数を更新
		}

	}

    //スクリプト一覧テキストを更新
    void UpdateScript (List<string> script)
    {
		textReadedScript.text = "読み込んだ台本一覧：";
        // The count is shown in full-width parentheses, for example "（3）".
        textReadedScript.text += "\n（" + script.Count.ToString() + "）";
        for (int i = 0; i < script.Count; i++)
        {
            textReadedScript.text += ("\n　" + script[i]);
        }
    }

    //フラグ一覧テキストを更新
    void UpdateFlag ()
    {
        textFlag.text = "フラグ一覧：";
        var table = userDataUtil.SingleDataTable;
        foreach (var key in table.Keys)
        {
            textFlag.text += ("\n　" + key + " : " + table[key].ToString());
        }
	}

	public void ClearAllTextContent()
	{
		textReadedScript.text = "既読台本一覧：";

		numScript = -1;

		textFlag.text = "フラグ一覧：";

		// Resetting to −1 makes the next Update rebuild both lists.
		numFlag = -1;
	}

	public void AddText(string text)
	{
		// Appended lines are lost the next time the flag list is rebuilt.
		textFlag.text += ("　\n" + text);
	}

    public void dbgClearFlag()
    {
        // The count is not reset here, so the list is not rebuilt until the number of flags
        // changes.
        textFlag.text = "フラグ一覧：";
    }
}
