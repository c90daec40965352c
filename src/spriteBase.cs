/*
 * Wraps a UI Image with state that scripts set in 640x480 top-left coordinates and convert to
 * local positions through CoordinateDef. Each timed change (move, scale or fade) is a TimedAction
 * whose apply closure takes an eased factor; Update advances each one and drops it when its ease
 * ends. A new call replaces the running action of the same kind. Waving runs in Update around
 * waveBasePos, which positioning calls keep current. getSettingData and setSettingData form a pair
 * that saves and restores the visible state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スクリプトから操作する画像。表示・非表示、テクスチャ、スクリプト座標（640x480、左上原点）での位置、
/// アンカー、反転、移動・拡大・揺れ・フェードを持つ。時間0とスキップ中は即座に反映する。
/// </summary>
public class spriteBase : Image
{
    //表示の優先度（spriteLayerが並び替えに使う）
    public int priority;

    /// <summary>
    /// setAnchor uses each value for both the anchors and the pivot.
    /// </summary>
    public enum AnchorType
    {
        Middle,
        RightMiddle,
        LeftMiddle,
    }

    //セーブデータに保存する表示状態
    [Serializable]
    public class SettingData
    {
        public bool active;
        public string TextureName;
        public Color color;
        public Vector3 position;
        public Vector3 scale;
        public Vector2 pivot;
        public bool flipH;
        public bool flipV;
        public int priority;
        public int waveType;
        public int waveMax;
        public float waveTime;
        public bool isWave;
        public string EffType;
        public string EffPara;
    }

    //時間をかけて変化する処理
    private class TimedAction
    {
        /// <summary>
        /// ease supplies the progress, and apply turns that progress into the property value.
        /// </summary>
        public T_Ease ease = new T_Ease();
        public Action<float> apply;
    }

    private string textureName = "";
    private TimedAction moveAction, scaleAction, fadeAction;
    /// <summary>
    /// Scale without flips. applyScale adds the flip signs on top, so flipping and scaling change
    /// independently.
    /// </summary>
    private Vector2 scaleNow = Vector2.one;
    private bool flipH, flipV;

    //揺れ
    private bool isWave;
    private int waveType, waveMax;
    private float waveTime, waveTimer;
    /// <summary>
    /// Centre of the wave. It is what gets saved in place of the shaken position.
    /// </summary>
    private Vector3 waveBasePos;

    private bool isInstant(float sec)
    {
        // During skipping or a load replay, every change finishes at once, so replayed commands
        // leave their end state immediately.
        return sec <= 0f || scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump;
    }

    //sec秒かけてapplyに0から1の値を渡す。時間0なら即座に1を渡す
    private TimedAction startAction(int type, float sec, Action<float> apply)
    {
        if (isInstant(sec))
        {
            // Returning null makes the caller drop any running action of this kind.
            apply(1f);
            return null;
        }
        TimedAction act = new TimedAction();
        act.apply = apply;
        // Out-of-range ease numbers are clamped: -3 becomes 0, and anything above EaseBackOut
        // becomes EaseBackOut.
        int easeType = Mathf.Clamp(type, 0, (int)T_Ease.eType.EaseBackOut);
        act.ease.StartEase((T_Ease.eType)easeType, sec);
        return act;
    }

    private TimedAction updateAction(TimedAction act)
    {
        if (act == null)
        {
            return null;
        }
        act.ease.Update();
        act.apply(act.ease.GetValueNow());
        // apply has already received this frame's value, so dropping the action leaves the last
        // eased value in place.
        return act.ease.IsEaseEnd() ? null : act;
    }

    private void Update()
    {
        moveAction = updateAction(moveAction);
        scaleAction = updateAction(scaleAction);
        fadeAction = updateAction(fadeAction);

        if (isWave)
        {
            waveTimer += Time.deltaTime;
            // Script units on a 480-high screen are scaled to ValidHeight. Example: with waveMax
            // 10 and waveTime 2, the offset peaks at t 0.5, where sin(pi/2) is 1.
            float offset = waveMax * CoordinateDef.ValidHeight / 480.0f * Mathf.Sin(2f * Mathf.PI * waveTimer / waveTime);
            // The position is set from the base each frame rather than added to, so offsets never
            // accumulate.
            transform.localPosition = waveBasePos + (waveType == 0 ? new Vector3(offset, 0, 0) : new Vector3(0, offset, 0));
        }
    }

    //全ての変化を終了位置まで進めて止める
    public void stopAllAction()
    {
        // Pending changes jump to their end values through apply(1) instead of stopping halfway.
        moveAction = finishAction(moveAction);
        scaleAction = finishAction(scaleAction);
        fadeAction = finishAction(fadeAction);
        StopWave();
    }

    private TimedAction finishAction(TimedAction act)
    {
        if (act != null)
        {
            act.apply(1f);
        }
        return null;
    }

    public bool isAction()
    {
        // A wave counts as running even though it never ends by itself.
        return moveAction != null || scaleAction != null || fadeAction != null || isWave;
    }

    public void Show(bool flag)
    {
        // Cancels the fade so it cannot overwrite the alpha next frame. The object is activated
        // even when flag is false, and is then only transparent.
        fadeAction = null;
        gameObject.SetActive(true);
        color = new Color(color.r, color.g, color.b, flag ? 1f : 0f);
    }

    //名前で画像を読み込んで表示する
    public void SetTexture(string name)
    {
        // The name is kept even when empty, so saved data records the cleared state.
        textureName = name;
        if (string.IsNullOrEmpty(name))
        {
            sprite = null;
            return;
        }
        sprite = assetLoader.getSprite(name);
        fitSize();
    }

    public void SetTextureFromSprite(Sprite sp)
    {
        sprite = sp;
        textureName = (sp == null) ? "" : sp.name;
        fitSize();
    }

    private void fitSize()
    {
        if (sprite != null)
        {
            // Sizes the rect to the sprite's pixel rect, so it draws at 1:1.
            rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    //中心位置を画像の割合（0～1、左下原点）で指定する
    public void SetCenterFix(float x, float y)
    {
        rectTransform.pivot = new Vector2(x, y);
    }

    //中心位置を画像上のスクリプト座標（左上原点）で指定する
    public void SetCenter(int x, int y)
    {
        Vector2 size = rectTransform.sizeDelta;
        Vector2 pos = CoordinateDef.FixedResolutionCoordinate(new Vector2(x, y));
        // x is divided by the width, and y is flipped because script points start at the top while
        // pivots start at the bottom. Example: a converted point (50,100) on a 200x400 image gives
        // pivot (0.25,0.75). A zero size gives 0.5.
        rectTransform.pivot = new Vector2(size.x == 0 ? 0.5f : pos.x / size.x, size.y == 0 ? 0.5f : 1f - pos.y / size.y);
    }

    private static Vector3 toLocal(float x, float y)
    {
        // The point is first scaled for resolution, then moved into the local origin.
        Vector2 pos = CoordinateDef.FixedCoordinate(CoordinateDef.FixedResolutionCoordinate(new Vector2(x, y)));
        return new Vector3(pos.x, pos.y, 0);
    }

    public void SetPos(int x, int y)
    {
        // Cancels a running move so it cannot pull the sprite back. The wave recentres on the new
        // place.
        moveAction = null;
        transform.localPosition = toLocal(x, y);
        waveBasePos = transform.localPosition;
    }

    public void SetHV(bool h, bool v)
    {
        flipH = h;
        flipV = v;
        applyScale(scaleNow);
    }

    private void applyScale(Vector2 s)
    {
        scaleNow = s;
        // Flipping is done by negating the scale on that axis.
        transform.localScale = new Vector3(flipH ? -s.x : s.x, flipV ? -s.y : s.y, 1f);
    }

    public void SetScale(float x, float y, float sec)
    {
        // The start is captured when the call is made. Example: from (1,1) to (2,2), a factor of
        // 0.5 gives (1.5,1.5).
        Vector2 from = scaleNow;
        Vector2 to = new Vector2(x, y);
        scaleAction = startAction(0, sec, (v) => applyScale(from + (to - from) * v));
    }

    //typeはイージングの種類（T_Ease.eType）
    public void SetMove(int type, int x, int y, float sec)
    {
        moveTo(type, toLocal(x, y), sec);
    }

    public void SetMoveAdd(int type, int x, int y, float sec)
    {
        Vector2 add = CoordinateDef.FixedResolutionCoordinate(new Vector2(x, y));
        // y is negated because script y grows downward while local y grows upward.
        moveTo(type, transform.localPosition + new Vector3(add.x, -add.y, 0), sec);
    }

    private void moveTo(int type, Vector3 to, float sec)
    {
        Vector3 from = transform.localPosition;
        moveAction = startAction(type, sec, (v) =>
        {
            transform.localPosition = from + (to - from) * v;
            // Keeps the wave centre on the moving sprite.
            waveBasePos = transform.localPosition;
        });
    }

    //typeが0なら横、それ以外は縦に、振れ幅max（スクリプト座標）、周期sec秒で揺らす
    public void SetWave(int type, int max, float sec)
    {
        // The centre is taken only when a wave starts, so calling again while shaking does not
        // take a shaken position as the centre.
        if (!isWave)
        {
            waveBasePos = transform.localPosition;
        }
        waveType = type;
        waveMax = max;
        waveTime = sec;
        // The timer restarts, so the new wave starts at phase 0.
        waveTimer = 0;
        // 周期0では揺らせないので止める
        if (sec <= 0f)
        {
            StopWave();
            return;
        }
        isWave = true;
    }

    public void StopWave()
    {
        if (isWave)
        {
            // Returns the sprite to its unshaken position.
            transform.localPosition = waveBasePos;
        }
        isWave = false;
    }

    //透明な状態からpercent（0～100）の不透明度までsec秒でフェードインする
    public void FadeIn(int type, float sec, float percent)
    {
        // Always starts from alpha 0. Example: a percent of 50 ends at alpha 0.5.
        fadeTo(0f, percent, sec);
    }

    //現在の不透明度からpercent（0～100）までsec秒でフェードアウトする
    public void FadeOut(int type, float sec, float percent)
    {
        fadeTo(color.a, percent, sec);
    }

    private void fadeTo(float from, float percent, float sec)
    {
        float to = percent / 100f;
        // rgb is read again at each step and only alpha is interpolated. Example: from 1 to 0.2, a
        // factor of 0.5 gives 0.6.
        fadeAction = startAction(0, sec, (v) => color = new Color(color.r, color.g, color.b, from + (to - from) * v));
    }

    public void setAnchor(AnchorType type)
    {
        // Middle and any unlisted value keep the centre.
        Vector2 anchor = new Vector2(0.5f, 0.5f);
        switch (type)
        {
            case AnchorType.RightMiddle:
                anchor = new Vector2(1f, 0.5f);
                break;
            case AnchorType.LeftMiddle:
                anchor = new Vector2(0f, 0.5f);
                break;
        }
        rectTransform.anchorMin = anchor;
        rectTransform.anchorMax = anchor;
        // The pivot moves to the anchor, so positions refer to that edge of the image.
        rectTransform.pivot = anchor;
    }

    public SettingData getSettingData(string effType, string effPara)
    {
        SettingData data = new SettingData();
        data.active = gameObject.activeSelf;
        data.TextureName = textureName;
        data.color = color;
        // The wave centre is saved rather than the shaken position, so a restore is not offset.
        data.position = isWave ? waveBasePos : transform.localPosition;
        data.scale = scaleNow;
        data.pivot = rectTransform.pivot;
        data.flipH = flipH;
        data.flipV = flipV;
        data.priority = priority;
        data.isWave = isWave;
        data.waveType = waveType;
        data.waveMax = waveMax;
        data.waveTime = waveTime;
        data.EffType = effType;
        data.EffPara = effPara;
        return data;
    }

    public void setSettingData(SettingData data)
    {
        // Running changes and the wave are cleared first so they cannot overwrite the restored
        // values.
        moveAction = null;
        scaleAction = null;
        fadeAction = null;
        StopWave();

        gameObject.SetActive(data.active);
        // SetTexture resizes the rect, so it must come before the pivot and position.
        SetTexture(data.TextureName);
        color = data.color;
        rectTransform.pivot = data.pivot;
        transform.localPosition = data.position;
        flipH = data.flipH;
        flipV = data.flipV;
        // Applied after the flips are set so the restored scale gets their signs.
        applyScale(new Vector2(data.scale.x, data.scale.y));
        priority = data.priority;
        if (data.isWave)
        {
            // StopWave above cleared isWave, so SetWave centres on the position just restored.
            SetWave(data.waveType, data.waveMax, data.waveTime);
        }
    }
}
