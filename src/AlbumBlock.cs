/*
 * Shows one album tile whose thumbnail depends on whether the user data records the image as seen.
 * Setup keeps the click callback only for seen images, so click does nothing for unseen ones.
 * SetSelect switches the tile between full and half opacity and starts or stops a looping tween on
 * the extent object. Pointer enter and exit only set a flag read through isMouseSelected; they do
 * not change the selection.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AlbumBlock : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler  {

    public GameObject baseImage;   // 表示画像
	public GameObject frame;       // リストの枠
	public GameObject frameOn;     // リストの枠（選択時）
    public GameObject extent;      // リストの枠の延長
    public Sprite defaultSprite;   // 画像なしの場合の差し替え素材

    /// <summary>
    /// Set by Setup only when the image has been seen; left null otherwise, which turns click into
    /// a no-op.
    /// </summary>
    private System.Action callback;
    /// <summary>
    /// Kept so that repeated SetSelect(true) calls reuse one running tween instead of stacking new
    /// ones; it is cleared on deselect.
    /// </summary>
    private Tween extentTween;

    private bool mouseSelected = false;

    // Start is called before the first frame update
    void Start() {
		
    }

    // Update is called once per frame
    void Update() {

	}

    /// <summary>
    /// Resets the scale each time the tile is enabled, so any earlier scaling does not carry over.
    /// </summary>
    private void OnEnable() {
        transform.localScale = Vector2.one;
    }

    public bool isMouseSelected() {
        return mouseSelected;
    }

    // ユーザーデータのAlbumFlagをチェックして存在確認する
    static public bool check(string imageName) {
        // アルバムで見たことがあるか
        return userDataUtil.checkAlbumFlag(imageName);
    }

    // View初期化
    public bool Setup(string imageName, bool extentFlag, System.Action cb) {

        // アルバムで見たことがあるか
        bool seen = check(imageName);

        if (seen) {
            // The name is lowercased before the prefix is added, so "Ev01" loads "thumb_ev01" when
            // seen and "thumb2_ev01" when not.
            baseImage.GetComponent<spriteBase>().sprite = assetLoader.getSprite("thumb_" + imageName.ToLower());
            callback = cb;
        } else {
            baseImage.GetComponent<spriteBase>().sprite = assetLoader.getSprite("thumb2_" + imageName.ToLower());
            callback = null;
        }

        extent.SetActive(extentFlag);

        // 見たことの有無
        return seen;
    }

    
    public void SetSelect(bool select) {

        // The extent is put back at the origin before either branch, so a new tween starts from
        // zero.
        extent.transform.localPosition = new Vector2(0,0);

        if (select) {
            GetComponent<CanvasGroup>().alpha = 1.0f;

            if (extent.activeSelf) {
                if (extentTween==null) {
                    // A tween loops forever from 0 to y = -15 over 0.4 s and jumps back each
                    // cycle; it is created only for a visible extent.
                    extentTween = extent.transform.DOLocalMoveY(-15, 0.4f)
                                                    .SetLoops(-1)
                												.SetDelay(0.1f)
                                                    .SetEase(Ease.InCirc); //アニメーションの振り方を緩急つける
                }
            }

        } else {
            // Killing the tween and nulling the field lets the next SetSelect(true) build a fresh
            // one.
            extent.transform.DOKill();
            extent.transform.localPosition = new Vector2(0, 0);
            extentTween = null;

            GetComponent<CanvasGroup>().alpha = 0.5f;
        }

    }

	// 全画面表示
	public void click() {
		// コールバックが登録されていれば通知
		if (callback != null) {
            callback();
		}
    }

    public void OnPointerEnter(PointerEventData eventData) {
        mouseSelected = true;
    }

    public void OnPointerExit(PointerEventData eventData) {
        mouseSelected = false;
    }

    /// <summary>
    /// This only selects the tile; deselection always goes through SetSelect(false).
    /// </summary>
    public void OnSelect(BaseEventData eventData) {
        SetSelect(true);
    }
}
