/// <summary>
/// ゲーム固有の定数
/// </summary>
public static class GameUnique
{
    //システムボイスのキャラクター名（optionSaveData.SystemVoiceTypeで引く）。ボイスは "sv" + 名前 + "_NN"
    public static readonly string[] charaSoundName = new string[]
    {
        "00", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10"
    };
}
