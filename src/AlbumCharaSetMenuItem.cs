/*
 * One left/right selector in the character settings panel. It holds an index that wraps against
 * max when SetMax was called, otherwise against the sprite count, and shows that index plus one as
 * one or two digit sprites. clickL and clickR step the index and notify the owner through
 * callback; while the item is active, the left and right keys do the same. setActive shows the
 * arrow buttons with yoyo tweens, or hides them and kills the tweens.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AlbumCharaSetMenuItem : MonoBehaviour {

    // エディタから接続するオブジェクト
	public List<Sprite> TextImageList;
	public List<Sprite> TextImageListL;

	public GameObject TextImageObj;
	public GameObject TextImageObjL;
	public GameObject ButtonImageObjL;
	public GameObject ButtonImageObjR;

    // 内部データ
    private int max = -1;
    private int selectIndex;
    private bool active = false;
    private System.Action callback;

    public void SetMax(int _max) {
        max = _max;
    }

    // ポーズと表情の設定
    public void Setup(int _selectIndex, System.Action cb) {
        callback = cb;

        selectIndex = _selectIndex;
        // Any negative index becomes the last entry and any index past the end becomes 0, so
        // stepping from either end wraps around.
        if (max<0) {
            if (selectIndex<0) {
                selectIndex = TextImageList.Count-1;
            } else if (selectIndex> TextImageList.Count - 1) {
                selectIndex = 0;
            }
        } else { 
            if (selectIndex < 0) {
                selectIndex = max - 1;
            } else if (selectIndex > max-1) {
                selectIndex = 0;
            }
        }

        // The number shown is selectIndex + 1 split into digits. Index 11 gives 12, so numL is 0
        // and num is 1. Index 9 gives 10, so num is -1 and the last entry of TextImageList is
        // used.
        int numL = (selectIndex + 1) / 10 - 1;
        int num = (selectIndex + 1) % 10 - 1;

        if (num<0) {
            TextImageObj.GetComponent<spriteBase>().SetTextureFromSprite(TextImageList[TextImageList.Count-1]);
        } else {
            TextImageObj.GetComponent<spriteBase>().SetTextureFromSprite(TextImageList[num]);
        }

        // The tens sprite is hidden for shown numbers below 10.
        if (numL >= 0) {
			TextImageObjL.SetActive(true);
			TextImageObjL.GetComponent<spriteBase>().SetTextureFromSprite(TextImageListL[numL]);
		} else {
			TextImageObjL.SetActive(false);
		}
    }

	public void clickL() {
        Setup(selectIndex - 1, callback);
        // Setup does not notify, so the owner is told here, after the index has been wrapped.
        callback();
    }

	public void clickR() {
        Setup(selectIndex+1, callback);
        callback();
    }


    public int getSelect() {
        return selectIndex;
    }

    public void setActive(bool act) {
        // This runs every frame for the active menu from the controller, so an item that is
        // already active keeps its yoyo tween; arrows are re-zeroed before each activation adds
        // a new one.
        if (act && active) {
            return;
        }
        active = act;
        if (act) {
            ButtonImageObjL.SetActive(true);
            ButtonImageObjR.SetActive(true);

            ButtonImageObjL.transform.localPosition = new Vector2(0, 0);
            ButtonImageObjR.transform.localPosition = new Vector2(0, 0);
            ButtonImageObjL.transform.DOLocalMoveX(-10, 0.25f)
                                            .SetLoops(-1, LoopType.Yoyo)
                                            .SetEase(Ease.InCirc); //アニメーションの振り方を緩急つける
            ButtonImageObjR.transform.DOLocalMoveX(10, 0.25f)
                                            .SetLoops(-1, LoopType.Yoyo)
                                            .SetEase(Ease.InCirc); //アニメーションの振り方を緩急つける
        } else {
            // Deactivating resets the arrow positions and kills their tweens, so the next
            // activation starts from zero.
            ButtonImageObjL.SetActive(false);
            ButtonImageObjR.SetActive(false);

            ButtonImageObjL.transform.localPosition = new Vector2(0, 0);
            ButtonImageObjR.transform.localPosition = new Vector2(0, 0);
            ButtonImageObjL.transform.DOKill();
            ButtonImageObjR.transform.DOKill();
        }
    }

    // Update is called once per frame
    void Update() {
		// Only the item the controller keeps active reacts to the keys.
		if (active) {
            if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)) {
                clickL();
            } else if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)) {
                clickR();
            }
        }
	}
}
