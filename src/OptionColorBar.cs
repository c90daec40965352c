/*
 * Holds a 0 to 255 value shown as a handle on a horizontal bar. Pressing or dragging on the bar
 * moves the handle to the pointer, and while enabled the left and right keys nudge it by 10 units.
 */
using UnityEngine;


public class OptionColorBar: MonoBehaviour{

    public GameObject handleObject;
    public GameObject handleOnObject;
    public GameObject colorBarObject;
    bool enable = false;

    private int colorRange;

    // Update is called once per frame
    void Update() {

        if (inputEvent.stopUpdate) {
            return;
        }

        if (inputEvent.Instance.isTouch() || inputEvent.Instance.isTrack()) {
            if (inputEvent.Instance.isMouseInGameObject(colorBarObject,null)) {
                var rect = colorBarObject.GetComponent<RectTransform>();

                // Pointer distance from the bar's left edge; the call below shifts it by half the
                // width so that 0 is the bar centre.
                float posx = Input.mousePosition.x - (rect.transform.position.x - rect.sizeDelta.x * 0.5f);

                setHandle(posx - rect.sizeDelta.x * 0.5f );
            }
        }


        if (enable) {
            if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)) {
                // A float argument picks the private overload, which clamps by position rather
                // than by value.
                setHandle(handleObject.transform.localPosition.x - 10.0f);
            }
            else if (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)) {
                setHandle(handleObject.transform.localPosition.x + 10.0f);
            }
        }
    }

    // 第一象限を0とした左から入力の位置にハンドルを移動させる。
    private void setHandle(float posx) {

        // Positions are clamped to ±230, mapped linearly onto 0 to 255 and truncated; for example
        // x 0 gives 230 / 460 × 255 = 127.5, stored as 127.
        if (posx > 230) {
            posx = 230;
        }
        if (posx < -230) {
            posx = -230;
        }
        float f = (posx + 230) / 460 * 255;
        colorRange = (int)f;

        handleObject.transform.localPosition = new Vector2(posx,0.0f);
    }
    public void setHandle(int _colorRange) {
        if (_colorRange > 255) {
            _colorRange = 255;
        }
        if (_colorRange < 0) {
            _colorRange = 0;
        }
        colorRange = _colorRange;

        // The inverse mapping puts 255 at 230, 0 at -230 and 128 at about 0.9.
        float posx = (_colorRange / 255.0f) * 460.0f - 230.0f;

        handleObject.transform.localPosition = new Vector2(posx,0.0f);
    }
    public int getColorRange() {
        return colorRange;
    }

    public void SetEnable(bool _enable) {
        enable = _enable;
        handleOnObject.SetActive(enable);
    }
    public bool isEnable() {
        return enable;
    }
}
