/*
 * Sets up one block of a flow map from a type index: FlowData.picTable[type] gives an atlas name
 * and sprite names, types 25 to 27 also show an end mark, and an empty atlas name hides the block.
 * A block that FlowDataSub.isReadedAs reports unread at x, y, cellx, celly takes the sprite from
 * column 3 and is hidden unless userDataUtil.optionSaveData.readedAll is set. In the scriptPlayer
 * scene a sub sprite, taken from column 2 of the row returned by FlowDataSub.isWorkedAs, is laid
 * over the block when that number is above zero.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FlowBlock : MonoBehaviour
{
    public GameObject sub;
    public GameObject endMark;
    public List<Sprite> endMarkList;

    public void Setup(int type, int x, int y, int cellx, int celly)
    {
        // ----テクスチャの名前取得
        string atlasName = FlowData.picTable[type][0];
        // ----最終イベント判定数値初期化
        int markKind = -1;

        // ----最終イベント判定
        switch(type)
        {
            // Types 25, 26 and 27 pick end mark sprites 0, 1 and 2, so endMarkList needs at least
            // three entries; any other type leaves markKind at -1 and hides the mark.
            case 25:
                markKind = 0;
                break;
            case 26:
                markKind = 1;
                break;
            case 27:
                markKind = 2;
                break;
        }

        // ----最終イベントの場合はマークを表示する
        if(markKind >= 0)
        {
            endMark.SetActive(true);
            endMark.GetComponent<Image>().sprite = endMarkList[markKind];
        }
        else
        {
            endMark.SetActive(false);
        }

        // ----アトラス名が存在時
        if (atlasName != "")
        {
            string texName      = FlowData.picTable[type][1];
            string texNameSub   = FlowData.picTable[type][1];
            Sprite[] allSpr = Resources.LoadAll<Sprite>(atlasName);

            // Activated first so the unread check below can hide it again and the activeSelf test
            // further down sees that outcome.
            gameObject.SetActive(true);

            // ----未参照の場合は背景色を指定
            if (!FlowDataSub.isReadedAs(x, y, cellx, celly))
            {
                texName = FlowData.picTable[type][3];
                // ----全体マップを凍結解除していなければブロック消し
                if (!userDataUtil.optionSaveData.readedAll)
                {
                    gameObject.SetActive(false);
                }
            }

            //シーン名が一致してるのだけ判別
            if (SceneManager.GetActiveScene().name == "scriptPlayer")
            {
                // ----フロー一致サブだけ
                sub.SetActive(true);
                // The current script file and the type are passed along; a result above zero is
                // used as a row of picTable, so 12 would read picTable[12][2] for the sub sprite.
                int workNum = FlowDataSub.isWorkedAs(userDataUtil.getScriptFile(), x, y, cellx, celly, type);
                if (workNum > 0)
                {
                    // ----活性状態
                    texNameSub = FlowData.picTable[workNum][2];
                }
                else
                {
                    // ----非活性状態：サブは表示しない
                    texNameSub = "";
                }
            }
            else
            {
                sub.SetActive(false);
            }

            // ----表示中の場合のみ
            if (gameObject.activeSelf)
            {
                // Array.Find returns null when no sprite in the loaded atlas has this name.
                Sprite sp = Array.Find<Sprite>(allSpr, (Sprite sprite) => sprite.name.Equals(texName));
                GetComponent<spriteBase>().SetTextureFromSprite(sp);
            }

            // ----もし半透明表現の裏をする場合
            if(texNameSub != "")
            {
                // ----半透明の絵を表示する
                Sprite spSub = Array.Find<Sprite>(allSpr, (Sprite sprite) => sprite.name.Equals(texNameSub));
                sub.GetComponent<spriteBase>().SetTextureFromSprite(spSub);
            }
            // ----裏表現を非表示にする
            else
            {
                sub.SetActive(false);
            }

            // Types 22 and above move to sibling index 380, which places them after lower
            // siblings, and later siblings draw over earlier ones in a UI canvas.
            if (type >= 22) transform.SetSiblingIndex(380);

        }
        else
        {
            gameObject.SetActive(false);
        }
    }

}
