using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class bloodmeter : MonoBehaviour
{
    /// <summary>
    /// Width in pixels at 100%; percentage 1.0 gives the full width.
    /// </summary>
    public int maskWidth;// ----表示してる幅
    public GameObject maskObj;
    float _percentage;
    public float percentage {
        get { return _percentage; }
        set {
            var oldSize = maskObj.GetComponent<Image>().rectTransform.sizeDelta;
            // Values outside 0..1 are not clamped, so the mask can exceed maskWidth or turn
            // negative.
            float newW = (maskWidth * value);
            maskObj.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(newW, oldSize.y);
            _percentage = value;
        }
    }

    // ----メーターが変化する演出
    public void ChangeMeterTo(int toInt)
    {
        // ----入力待ち
        SingletonMonoBehaviour<inputEvent>.Instance.canOpenMenu = false;
        // ----現在の値を取得
        int nowInt = userDataUtil.getValue("SUW_BLOOD_METER");
        StopAllCoroutines();
        // ----変化演出を開始する
        StartCoroutine(MeterChangeShow(nowInt, toInt));
    }

    // ----メーターが変化する演出
    public void ChangeMeter(int fixInt)
    {
        // ----入力待ち
        SingletonMonoBehaviour<inputEvent>.Instance.canOpenMenu = false;
        // ----現在の値を取得
        int nowInt = userDataUtil.getValue("SUW_BLOOD_METER");
        // Cancels any running change so two animations don't write the mask at once, as
        // ChangeMeterTo does.
        StopAllCoroutines();
        // ----変化演出を開始する
        StartCoroutine(MeterChangeShow(nowInt, (nowInt + fixInt)));
    }

    // ----メーターの変化演出
    IEnumerator MeterChangeShow(int from, int to)
    {
        // ----数値をパーセント化
        float fromF = from / 100.0f;
        float toF = to / 100.0f;

        float timer = 2.0f;
        // Moves linearly over two seconds; e.g. 40 to 70 gives 0.15 per second.
        float fix = (toF - fromF) / timer;

        while (timer > 0.0f)
        {
            timer -= Time.deltaTime;
            percentage = toF - (fix * timer);
            yield return null;
        }
        // The last frame can overshoot by the remaining timer, so the meter ends on the target.
        percentage = toF;

        yield return new WaitForSeconds(0.5f);

        SingletonMonoBehaviour<inputEvent>.Instance.canOpenMenu = true;
        // Hides the meter when done, and gives menu control back to the player.
        gameObject.SetActive(false);
    }

    public void SetMeterAuto()
    {
        float meterValue = userDataUtil.getValue("SUW_BLOOD_METER");
        percentage = meterValue / 100f;
    }
}
