using UnityEngine;

/// <summary>
/// PC用ゲームパッド入力。ボタンはJoystickButton、十字キー・左スティック・右トリガーは軸から読む。
/// 「Trig」はそのフレームで押された、「Press」は押されている状態。
/// </summary>
public class PCGamepadInput : SingletonMonoBehaviour<PCGamepadInput>
{
    enum PAD
    {
        SOUTH = 0, EAST, WEST, NORTH,
        UP, DOWN, LEFT, RIGHT,
        LSTICK_UP, LSTICK_DOWN, LSTICK_LEFT, LSTICK_RIGHT,
        L_SHOULDER, R_SHOULDER, R_TRIGGER,
        MAX
    }

    //軸を押したとみなす値
    private const float AxisThreshold = 0.5f;

    private bool[] pressNow = new bool[(int)PAD.MAX];
    private bool[] pressLast = new bool[(int)PAD.MAX];
    private int readFrame = -1;

    //フレームの最初の問い合わせで入力を読み直す（Updateの実行順に左右されないように）
    private void Read()
    {
        if (readFrame == Time.frameCount)
        {
            return;
        }
        readFrame = Time.frameCount;
        System.Array.Copy(pressNow, pressLast, pressNow.Length);

        pressNow[(int)PAD.SOUTH] = Input.GetKey(KeyCode.JoystickButton0);
        pressNow[(int)PAD.EAST] = Input.GetKey(KeyCode.JoystickButton1);
        pressNow[(int)PAD.WEST] = Input.GetKey(KeyCode.JoystickButton2);
        pressNow[(int)PAD.NORTH] = Input.GetKey(KeyCode.JoystickButton3);
        pressNow[(int)PAD.L_SHOULDER] = Input.GetKey(KeyCode.JoystickButton4);
        pressNow[(int)PAD.R_SHOULDER] = Input.GetKey(KeyCode.JoystickButton5);

        float dpadX = Input.GetAxisRaw("DPadX");
        float dpadY = Input.GetAxisRaw("DPadY");
        pressNow[(int)PAD.UP] = dpadY > AxisThreshold;
        pressNow[(int)PAD.DOWN] = dpadY < -AxisThreshold;
        pressNow[(int)PAD.LEFT] = dpadX < -AxisThreshold;
        pressNow[(int)PAD.RIGHT] = dpadX > AxisThreshold;

        float stickX = Input.GetAxisRaw("LStickX");
        float stickY = Input.GetAxisRaw("LStickY");
        pressNow[(int)PAD.LSTICK_UP] = stickY > AxisThreshold;
        pressNow[(int)PAD.LSTICK_DOWN] = stickY < -AxisThreshold;
        pressNow[(int)PAD.LSTICK_LEFT] = stickX < -AxisThreshold;
        pressNow[(int)PAD.LSTICK_RIGHT] = stickX > AxisThreshold;

        pressNow[(int)PAD.R_TRIGGER] = Input.GetAxisRaw("RTrigger") > AxisThreshold;
    }

    private bool Trig(PAD pad)
    {
        Read();
        return pressNow[(int)pad] && !pressLast[(int)pad];
    }

    public bool IsSouthBtnTrig() { return Trig(PAD.SOUTH); }
    public bool IsEastBtnTrig() { return Trig(PAD.EAST); }
    public bool IsWestBtnTrig() { return Trig(PAD.WEST); }
    public bool IsNorthBtnTrig() { return Trig(PAD.NORTH); }
    public bool IsUpTrig() { return Trig(PAD.UP); }
    public bool IsDownTrig() { return Trig(PAD.DOWN); }
    public bool IsLeftTrig() { return Trig(PAD.LEFT); }
    public bool IsRightTrig() { return Trig(PAD.RIGHT); }
    public bool IsLStickUpTrig() { return Trig(PAD.LSTICK_UP); }
    public bool IsLStickDownTrig() { return Trig(PAD.LSTICK_DOWN); }
    public bool IsLStickLeftTrig() { return Trig(PAD.LSTICK_LEFT); }
    public bool IsLStickRightTrig() { return Trig(PAD.LSTICK_RIGHT); }
    public bool IsLeftShoulderTrig() { return Trig(PAD.L_SHOULDER); }
    public bool IsRightShoulderTrig() { return Trig(PAD.R_SHOULDER); }
    public bool IsRightTriggerTrig() { return Trig(PAD.R_TRIGGER); }

    public bool IsRightShoulderPress()
    {
        Read();
        return pressNow[(int)PAD.R_SHOULDER];
    }
}
