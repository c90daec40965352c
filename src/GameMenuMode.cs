using UnityEngine;

/// <summary>
/// ゲーム中メニュー
/// </summary>
public class GameMenuMode : SingletonMonoBehaviour<GameMenuMode>
{
    public void ResetMenu()
    {
    }
}
