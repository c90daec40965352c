using UnityEngine;

public class scriptPlayer : MonoBehaviour
{
    //スキップ中
    public static bool skip;
    //スキップ切り替え中
    public static bool skipSwitch;
    //ロード時の読み進め中
    public static bool doJump;
    //サブ画面を開いている間の一時停止
    public static bool pause;
}
