/*
 * Per-frame input snapshot kept as a singleton. Update clears one bool flag per KEY_EVENT. It then
 * sets each flag from Unity keyboard and mouse input and from the PCGamepadInput singleton. Most
 * flags are therefore true only on the frame a key or button goes down. Query methods only read
 * these flags and the pointer state, so other components get this frame's result only if this
 * Update has already run in the frame. A touch or left-click released within 0.5 seconds counts as
 * a tap. Held arrow and stick directions get auto-repeat through a per-key timer. The public wait
 * flags, set elsewhere, block message advancing.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// 入力管理クラス
/// </summary>
public class inputEvent : SingletonMonoBehaviour<inputEvent>
{
    /// <summary>
    /// キーイベント識別
    /// </summary>
    public enum KEY_EVENT
    {
        PUSH_A = 0,      // Aキー
        PUSH_LOG,        // テキストログ
        PUSH_L,          // L
        PUSH_R,          // R
        PUSH_UP,         // 十字キー上
        PUSH_DOWN,       // 十字キー下
        PUSH_LEFT,       // 十字キー左
        PUSH_RIGHT,      // 十字キー右
        PUSH_ESC,        // エスケープ
        PUSH_ENTER,      // エンター
        PUSH_SPACE,      // スペース
        PUSH_KEYSKIP,    // スキップキー
        PUSH_KEYQSAVE,   // クイックセーブキー
        PUSH_KEYQLOAD,   // クイックロードキー
        PUSH_KEYWORD,    // キーワード
        PUSH_KEYSAVE,    // セーブキー
        PUSH_KEYLOAD,    // ロードキー
        PUSH_KEYOPTION,  // オプション
        PUSH_KEYFLOW,    // 自動送りキー
        PUSH_KEYJUMP,    // 回想のスキップキー
        PUSH_KEYAUTOPLAY,// 回想のオートプレイキー
        PUSH_MENU,       // メニュー
        PUSH_BS,         // ノベルを閉じるキー
        PUSH_PAGE_UP,    // ページ戻し
        PUSH_PAGE_DOWN,  // ページ送り
        MAX              // 最大数
    }

    // キー押下状態
    bool[] pushedKey = new bool[(int)KEY_EVENT.MAX];
    // キー押しっぱなしの時間
    private float[] keepKey = new float[(int)KEY_EVENT.MAX];

    public bool canOpenMenu = true;

    // キー長押し判定までの時間
    private const float KeyKeepTime = 1.0f;
    // キーを押してから次入力までの時間
    private const float KeyAutoInputTime = 0.15f;
    // メッセージ送りの制御------------
    // 選択肢を待っているか
    public bool waitMessageOnButton = false;
    // ロード、フローなどを実行して次の入力があるまで1度までスキップ
    public bool waitMessageNext = false;

    // ストップフラグ
    public static bool stopUpdate = false;

    // ドラッグ時間
    float trackTime;

    // タッチ判定
    bool touchFlag = false;

    // ムービースキップ不可
    public static bool cannotSkipMovie = false;

    /// <summary>
    /// どれかのキーイベント判定
    /// </summary>
    /// <returns>trueでどれかのキー事象発生</returns>
    public bool isKeyEventAny()
    {
        // Enum.GetValues lists members in value order, so MAX comes last and the break keeps
        // isKeyEvent from indexing past the array.
        foreach (KEY_EVENT val in Enum.GetValues(typeof(KEY_EVENT)))
        {
            // イベントタイプ
            if (val == KEY_EVENT.MAX)
                break;
            // キーイベント判定
            if (isKeyEvent(val))
                return true;
        }
        // タッチ判定
        if (isTouch())
            return true;

        return false;
    }

    public bool isCtrlPush()
    {
        // Reads held state (GetKey), not a fresh press, so isSkipKey stays true while Ctrl or the
        // right shoulder is held, unlike the press-only PUSH_KEYSKIP flag.
        return (UnityEngine.Input.GetKey(KeyCode.LeftControl) || UnityEngine.Input.GetKey(KeyCode.RightControl)
                    || SingletonMonoBehaviour<PCGamepadInput>.Instance.IsRightShoulderPress());
    }

    public bool isQuickSaveKey()
    {
        // Update always writes false to the quick save, quick load and keyword flags, so these
        // three queries return false.
        return isKeyEvent(KEY_EVENT.PUSH_KEYQSAVE);
    }

    public bool isQuickLoadKey()
    {
        return isKeyEvent(KEY_EVENT.PUSH_KEYQLOAD);
    }

    public bool isKeywordKey()
    {
        return isKeyEvent(KEY_EVENT.PUSH_KEYWORD);
    }

    public bool isSetSkipKey()
    {
        return isKeyEvent(KEY_EVENT.PUSH_KEYSKIP);
    }

    public bool isAutoPlayKey()
    {
        return isKeyEvent(KEY_EVENT.PUSH_KEYAUTOPLAY);
    }

    /// <summary>
    /// キーイベント判定
    /// </summary>
    /// <param name="keyev">イベント識別</param>
    /// <returns>trueでイベント発生状態</returns>
    public bool isKeyEvent(KEY_EVENT keyev)
    {
        // No range check: passing MAX throws IndexOutOfRangeException.
        return pushedKey[(int)keyev];
    }

    /// <summary>
    /// メッセージ受付可能か？
    /// </summary>
    /// <returns>trueでメッセージ表示を進める</returns>
    public bool isMessageNextEvent()
    {
        // Either wait flag blocks advancing even when Enter or a tap happened this frame.
        if (waitMessageNext || waitMessageOnButton)
            return false;
        // The gamepad east button sets PUSH_ENTER as well as PUSH_A, so it also advances messages.
        return (isKeyEvent(KEY_EVENT.PUSH_ENTER) || isTouch());
    }

    /// <summary>
    /// メッセージ受付可能か？
    /// </summary>
    /// <returns>trueでメッセージ表示を進める</returns>
    public bool isMessageToEndEvent()
    {
        if (waitMessageNext || waitMessageOnButton)
            return false;
        // Same gate as isMessageNextEvent, but also accepts menu, log, escape and the other listed
        // keys; several of those flags are always false after Update.
        return (isKeyEvent(KEY_EVENT.PUSH_ENTER) || isTouch()) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYSAVE) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYLOAD) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYOPTION) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYFLOW) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYWORD) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYJUMP) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYQSAVE) ||
            isKeyEvent(KEY_EVENT.PUSH_KEYQLOAD) ||
            isKeyEvent(KEY_EVENT.PUSH_LOG) ||
            isKeyEvent(KEY_EVENT.PUSH_MENU) ||
            isKeyEvent(KEY_EVENT.PUSH_ESC);
    }

    /// <summary>
    /// タッチ動作か？
    /// </summary>
    /// <returns>trueでタッチした</returns>
    public bool isTouch()
    {
        return touchFlag;
    }

    /// <summary>
    /// ドラッグ動作か？
    /// </summary>
    /// <returns>trueでドラッグ</returns>
    public bool isTrack()
    {
        // False on the press frame itself, because trackTime is reset to zero there and only grows
        // on later frames.
        return (trackTime > 0);
    }

    public bool isSkipKey()
    {
        return isCtrlPush();
    }

    /// <summary>
    /// マウスホイールが上？
    /// </summary>
    /// <returns>trueマウスホイールが上</returns>
    public bool isMouseWheelUp()
    {
        // Positive y of the scroll delta this frame means the wheel moved up; zero gives false for
        // both wheel queries.
        return (UnityEngine.Input.mouseScrollDelta.y > 0.0f);
    }

    /// <summary>
    /// マウスホイールが下？
    /// </summary>
    /// <returns>trueでマウスホイールが下</returns>
    public bool isMouseWheelDown()
    {
        return (UnityEngine.Input.mouseScrollDelta.y < 0.0f);
    }

    /// <summary>
    /// ゲームオブジェクト内のマウス位置判定
    /// </summary>
    /// <param name="obj">判定するゲームオブジェクト</param>
    /// <returns>trueで含まれる</returns>
    public bool isMouseInGameObject(UnityEngine.GameObject obj, Camera targetCamera = null)
    {
        // Pass a camera for non-overlay canvases; for a Screen Space Overlay canvas the default
        // null camera is used.
        return RectTransformUtility.RectangleContainsScreenPoint(obj.GetComponent<RectTransform>(), Input.mousePosition, targetCamera);
    }

    /// <summary>
    /// 入力判定：毎フレーム実行
    /// </summary>
    void Update()
    {
        // タッチ動作
        if ( UnityEngine.Input.touchCount > 0 )
		{
			// Only the first touch is read, and while any touch exists the mouse branch below is
			// not examined.
			UnityEngine.Touch touch = UnityEngine.Input.GetTouch( 0 );

			if( touch.phase == TouchPhase.Began )
			{
                trackTime = 0.0f;
            }
			else if( touch.phase == TouchPhase.Moved )
			{
                // Only Moved frames add time; a Stationary frame falls to the else branch and
                // resets it, so a finger held still for two seconds and then lifted still counts
                // as a tap.
                trackTime += Time.deltaTime;
            }
			else if( touch.phase == TouchPhase.Ended )
			{
                // Example: a drag lasting 0.3 seconds sets touchFlag, while one lasting 0.7
                // seconds clears it.
                if (trackTime < 0.5f)
                    touchFlag = true;
                else
                    touchFlag = false;
                trackTime = 0.0f;
            }
			else
			{
                trackTime = 0.0f;
                touchFlag = false;
            }
		}
        // マウス操作
        else if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            // Mouse press frame starts the timer from zero; it does not clear touchFlag.
            trackTime = 0.0f;
        }
        else if (UnityEngine.Input.GetMouseButton(0))
        {
            // Unlike touch, holding the button adds time whether or not the mouse moves.
            trackTime += Time.deltaTime;
        }
        else if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            // Release under 0.5 seconds of holding counts as a click, handled like a tap.
            if (trackTime < 0.5f)
                touchFlag = true;
            else
                touchFlag = false;
            trackTime = 0.0f;
        }
        else
        {
            // A frame with no touch and no left-button activity clears both the timer and the tap
            // flag.
            trackTime = 0.0f;
            touchFlag = false;
        }

        // キートリガークリア
        for (int i = 0; i < pushedKey.Length; i++)
        {
            // All flags are cleared first so each one reflects only presses detected in this
            // frame.
            pushedKey[i] = false;
        }
        // Some gamepad buttons raise several events in one frame: east sets PUSH_A and PUSH_ENTER.
        // North sets PUSH_SPACE, PUSH_MENU and PUSH_BS. The left shoulder sets PUSH_KEYAUTOPLAY
        // and PUSH_PAGE_UP. A right mouse click sets PUSH_ESC.
        PCGamepadInput gamePad = SingletonMonoBehaviour<PCGamepadInput>.Instance;

        // Aキー
        pushedKey[(int)KEY_EVENT.PUSH_A] = (
            UnityEngine.Input.GetKeyDown(KeyCode.A) || gamePad.IsEastBtnTrig()
        );
        // テキストログ
        pushedKey[(int)KEY_EVENT.PUSH_LOG] = (
            UnityEngine.Input.GetKeyDown(KeyCode.B) || gamePad.IsWestBtnTrig()
        );

        // 十字キー 上
        pushedKey[(int)KEY_EVENT.PUSH_UP] = (
            UnityEngine.Input.GetKeyDown(KeyCode.UpArrow) || gamePad.IsUpTrig() || gamePad.IsLStickUpTrig()
        );
        // 十字キー 下
        pushedKey[(int)KEY_EVENT.PUSH_DOWN] = (
            UnityEngine.Input.GetKeyDown(KeyCode.DownArrow) || gamePad.IsDownTrig() || gamePad.IsLStickDownTrig()
        );
        // 十字キー 左
        pushedKey[(int)KEY_EVENT.PUSH_LEFT] = (
            UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow) || gamePad.IsLeftTrig() || gamePad.IsLStickLeftTrig()
        );
        // 十字キー 右
        pushedKey[(int)KEY_EVENT.PUSH_RIGHT] = (
            UnityEngine.Input.GetKeyDown(KeyCode.RightArrow) || gamePad.IsRightTrig() || gamePad.IsLStickRightTrig()
        );

        // エスケープ
        pushedKey[(int)KEY_EVENT.PUSH_ESC] = (
            UnityEngine.Input.GetKeyDown(KeyCode.Escape) || UnityEngine.Input.GetMouseButtonDown(1) || gamePad.IsSouthBtnTrig()
        );
        // エンター
        pushedKey[(int)KEY_EVENT.PUSH_ENTER] = (
            UnityEngine.Input.GetKeyDown(KeyCode.KeypadEnter) || UnityEngine.Input.GetKeyDown(KeyCode.Return) || gamePad.IsEastBtnTrig()
        );
        // スペース
        pushedKey[(int)KEY_EVENT.PUSH_SPACE] = (
            UnityEngine.Input.GetKeyDown(KeyCode.Space) || gamePad.IsNorthBtnTrig()
        );

        // スキップキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYSKIP] = (
            UnityEngine.Input.GetKeyDown(KeyCode.F11) || UnityEngine.Input.GetKeyDown(KeyCode.LeftShift)
            || UnityEngine.Input.GetKeyDown(KeyCode.RightShift)
            || gamePad.IsRightTriggerTrig()
        );

        // クイックセーブキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYQSAVE] = false;

        // クイックロードキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYQLOAD] = false;

        // キーワードキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYWORD] = false;

        // セーブキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYSAVE] = false;

        // ロードキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYLOAD] = false;

        // オプションキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYOPTION] = false;

        // フローキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYFLOW] = false;

        // 回想のスキップキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYJUMP] = false;

        // オートプレイキー
        pushedKey[(int)KEY_EVENT.PUSH_KEYAUTOPLAY] = (
            UnityEngine.Input.GetKeyDown(KeyCode.F12) || gamePad.IsLeftShoulderTrig()
        );

        // メニューキー
        if (UnityEngine.Input.GetKeyDown(KeyCode.M) || gamePad.IsNorthBtnTrig())
        {
            pushedKey[(int)KEY_EVENT.PUSH_MENU] = true;
            // In the scene named "scriptPlayer" the menu press also raises PUSH_ESC, so handlers
            // listening for escape react to it there.
            if (SceneManager.GetActiveScene().name == "scriptPlayer")
            {
                pushedKey[(int)KEY_EVENT.PUSH_ESC] = true;
            }
        }

        // ノベルを閉じる
        pushedKey[(int)KEY_EVENT.PUSH_BS] = (
            UnityEngine.Input.GetKeyDown(KeyCode.Backspace) || gamePad.IsNorthBtnTrig()
        );
        // ページ戻し
        pushedKey[(int)KEY_EVENT.PUSH_PAGE_UP] = (
            UnityEngine.Input.GetKeyDown(KeyCode.PageUp) || gamePad.IsLeftShoulderTrig()
        );
        // ページ送り
        pushedKey[(int)KEY_EVENT.PUSH_PAGE_DOWN] = (
            UnityEngine.Input.GetKeyDown(KeyCode.PageDown) || gamePad.IsRightShoulderTrig()
        );

        // Keyboard arrows use GetKey held state here, unlike the GetKeyDown used for the press
        // flags above.
        bool isPush = (UnityEngine.Input.GetKey(KeyCode.UpArrow) || gamePad.IsUpTrig() || gamePad.IsLStickUpTrig());
        // While held the timer keeps growing; on release it resets to zero, so the next hold waits
        // the full delay again.
        if (isPush)
            SetRepeatKey(inputEvent.KEY_EVENT.PUSH_UP);
        else
            keepKey[(int)inputEvent.KEY_EVENT.PUSH_UP] = 0.0f;

        isPush = (UnityEngine.Input.GetKey(KeyCode.DownArrow) || gamePad.IsDownTrig() || gamePad.IsLStickDownTrig());
        if (isPush)
            SetRepeatKey(inputEvent.KEY_EVENT.PUSH_DOWN);
        else
            keepKey[(int)inputEvent.KEY_EVENT.PUSH_DOWN] = 0.0f;

        isPush = (UnityEngine.Input.GetKey(KeyCode.LeftArrow) || gamePad.IsLeftTrig() || gamePad.IsLStickLeftTrig());
        if (isPush)
            SetRepeatKey(inputEvent.KEY_EVENT.PUSH_LEFT);
        else
            keepKey[(int)inputEvent.KEY_EVENT.PUSH_LEFT] = 0.0f;

        isPush = (UnityEngine.Input.GetKey(KeyCode.RightArrow) || gamePad.IsRightTrig() || gamePad.IsLStickRightTrig());
        if (isPush)
            SetRepeatKey(inputEvent.KEY_EVENT.PUSH_RIGHT);
        else
            keepKey[(int)inputEvent.KEY_EVENT.PUSH_RIGHT] = 0.0f;
    }

    /// <summary>
    /// Worked example: after more than 1.15 seconds of holding (1.0 + 0.15), the flag is set and
    /// the timer drops back to 1.0. After that, another repeat fires each time a further 0.15
    /// seconds pass.
    /// </summary>
    private void SetRepeatKey(inputEvent.KEY_EVENT keyev)
    {
        keepKey[(int)keyev] += Time.deltaTime;

        // Strict comparison: the first repeat needs the held time to exceed 1.15 seconds, not just
        // reach it.
        if (keepKey[(int)keyev] > KeyKeepTime + KeyAutoInputTime)
        {
            pushedKey[(int)keyev] = true;
            // Resetting to KeyKeepTime instead of zero skips the long initial delay for later
            // repeats.
            keepKey[(int)keyev] = KeyKeepTime;
        }
    }
}
