/*
 * Plays interface sounds. A system voice name is "sv", the character's sound name from
 * GameUnique.charaSoundName, an underscore, and the voice index as two digits, so index 7 ends in
 * "_07". Three fixed SE names back the SYS_SE values. A negative SystemVoiceType plays no system
 * voice.
 */
using UnityEngine;

public static class SystemSoundPlayer
{
    public enum SYS_SE
    {
        CLICK = 0,
        CANCEL = 1,
        CURSOR = 2
    }
    //キャラクター固有のボイスを鳴らす（ハロ子以外なら、通常のボイスを鳴らす
    public static void playCharaSystemVoice(int charaIndex, int voice_index)
    {
        // For character 8, when SystemVoiceType is 8 or more, the configured system voice plays
        // instead, and setting charaIndex to -1 skips the character's own clip.
        if (charaIndex == 8 && userDataUtil.optionSaveData.SystemVoiceType >= 8)
        {
            playSystemVoice(voice_index);
            charaIndex = -1;
        }
        if (charaIndex >= 0)
        {
            string soundName = GameUnique.charaSoundName[charaIndex];
            string system_voice_name = "sv" + soundName + "_" + voice_index.ToString("00");
            SoundManager.Instance.PlayVoice(system_voice_name);
        }

    }

    public static void playSystemVoice(int voice_index)
    {
        //どのキャラクターの声で再生するか
        int charaNo = userDataUtil.optionSaveData.SystemVoiceType;

        if (charaNo >= 0)
        {
            string soundName = GameUnique.charaSoundName[charaNo];
            string system_voice_name = "sv" + soundName + "_" + voice_index.ToString("00");
            SoundManager.Instance.PlayVoice(system_voice_name);
        }
    }

    public static void playSystemSe(SYS_SE type)
    {
        string name = "";
        switch (type)
        {
            case SYS_SE.CLICK:
                name = "se000_02"; break;
            case SYS_SE.CANCEL:
                name = "se000_01"; break;
            case SYS_SE.CURSOR:
                name = "se153_01"; break;
            default: break;
        }
        SoundManager.Instance.PlaySEAutoChannel( name, false);
    }
}
