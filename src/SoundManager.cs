/*
 * Plays background music, sound effects and voice on fixed sets of AudioSource components that it
 * adds to its own GameObject: two BGM, two SE and one voice source, indexed by channel. Start runs
 * Init, which sizes the per-channel lists and reads the configured levels from save data, and then
 * CreateAudioSources. Each frame, Update recomputes every source's volume as a product of the
 * silent-mode factor, the configured level, the mute factor and, for BGM only, a halving while
 * voice channel 0 is playing. The volume and pan setters start linear-ramp coroutines and store
 * their handles per channel, and the IsXPanVolCor methods report on those handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    /// <summary>
    /// Set to false while the application is paused and back to true on resume; Init sets it to
    /// true.
    /// </summary>
    public bool m_activeFlag { get; private set; }

    private bool m_silentModeFlag = false;
    private bool m_BGMPauseFlag = false;

    /// <summary>
    /// Only SetMasterVolume writes this value, and it goes to AudioListener.volume; the per-channel
    /// volume products use m_silentModeVol instead.
    /// </summary>
    private float m_masterVolume = 0.0f;  // マスター音量
    /// <summary>
    /// Either 0 or 1, set by UpdateSilentVolume. GetCalculateMasterVolume returns it, so a 0
    /// silences every channel.
    /// </summary>
    private float m_silentModeVol = 0.0f; // サイレントモード時の音量
    /// <summary>
    /// Stored as (level + 1) * 0.1, so a saved level of 4 becomes 0.5.
    /// </summary>
    private float m_BGMConfigVolume = 0.0f; // 環境設定画面にて設定されたBGM音量
    private float m_SEConfigVolume = 0.0f;       // 環境設定画面にて設定されたSE音量
    private float m_VoiceConfigVolume = 0.0f; // 環境設定画面にて設定されたボイス音量

    // フェード演出用のマスター音量
    private float m_BGMMuteVolume = 0.0f;
    /// <summary>
    /// SetBGMConfigFlag and SetSEConfigFlag set these mute factors to 1 or 0. The voice factor
    /// stays at its Init value.
    /// </summary>
    private float m_SEMuteVolume = 0.0f;
    private float m_VoiceMuteVolume = 0.0f;

    private float m_fadeBGMVolume = 0.0f;
    private float m_resumeBGMVolume = 0.0f;
    /// <summary>
    /// Zero means idle. Once it is above zero, Update advances it by one each frame and drives
    /// m_resumeBGMVolume from it.
    /// </summary>
    private int m_resumeBGMCount = 0;
    private string m_NextPlayingBGM;

    private int m_fadeBGMMode;

    private bool m_BGMConfigFlag = true;
    private bool m_SEConfigFlag = true;

    /// <summary>
    /// GetCalculateBGMVolume overwrites this on every call, so the value only lasts until the next
    /// volume calculation.
    /// </summary>
    private float m_voiceWithBGMVolume = 1;

    private const float DEFAULT_BGM_VOLUME = 1.0f;



    /// <summary>
    /// Must run before CreateAudioSources and before any Play call, because the per-channel
    /// coroutine and name lists are only filled here.
    /// </summary>
    private void Init()
    {
        this.m_masterVolume = 1.0f;
        this.m_silentModeVol = 1.0f;
        this.m_BGMConfigVolume = 1.0f;
        this.m_SEConfigVolume = 1.0f;
        this.m_VoiceConfigVolume = 1.0f;
        this.m_BGMMuteVolume = 1.0f;
        this.m_SEMuteVolume = 1.0f;
        this.m_VoiceMuteVolume = 1.0f;
        this.m_fadeBGMVolume = 1.0f;
        this.m_resumeBGMVolume = 1.0f;
        this.m_resumeBGMCount = 0;
        this.m_voiceWithBGMVolume = 1.0f;

        m_silentModeFlag = false;
        m_activeFlag = true;
        m_BGMPauseFlag = false;

        //内部で使用するリスト
        for (int ii = 0; ii < BGM_CHANNEL_MAX; ii++)
        {
            // An empty name marks a BGM channel as free. PlayBGM, ReplayBGM and GetPlayingBGM all
            // rely on that convention.
            m_nowPlayingBGM.Add("");
            VolCorBGM.Add(null);
            PanCorBGM.Add(null);
        }
        for (int ii = 0; ii < SE_CHANNEL_MAX; ii++)
        {
            VolCorSE.Add(null);
            PanCorSE.Add(null);
        }
        for (int ii = 0; ii < VOICE_CHANNEL_MAX; ii++)
        {
            VolCorVoice.Add(null);
            PanCorVoice.Add(null);
        }

        // For example, a saved BGMVolumeLV of 9 gives (9 + 1) * 0.1 = 1.0, which is full volume.
        m_BGMConfigVolume = (userDataUtil.optionSaveData.BGMVolumeLV + 1) * 0.1f;
        m_SEConfigVolume = (userDataUtil.optionSaveData.SEVolumeLV + 1) * 0.1f;
        m_VoiceConfigVolume = (userDataUtil.optionSaveData.VoiceVolumeLV + 1) * 0.1f;

    }

    /// <summary>
    /// Re-reads the three levels from save data after they change. The BGM level is applied on the
    /// next frame by Update, and the SE and voice levels are applied there as well.
    /// </summary>
    public void UpdateSettingVolume()
    {
        m_BGMConfigVolume = (userDataUtil.optionSaveData.BGMVolumeLV + 1) * 0.1f;
        m_SEConfigVolume = (userDataUtil.optionSaveData.SEVolumeLV + 1) * 0.1f;
        m_VoiceConfigVolume = (userDataUtil.optionSaveData.VoiceVolumeLV + 1) * 0.1f;
    }

    /// <summary>
    /// Adds the components in channel order, so a list index is the channel number used by every
    /// Play, Stop and Set method.
    /// </summary>
    private void CreateAudioSources()
    {
        for (int ii = 0; ii < BGM_CHANNEL_MAX; ii++)
        {
            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;

            m_BGMCompList.Add(audioSource);
        }

        for (int ii = 0; ii < SE_CHANNEL_MAX; ii++)
        {
            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;

            m_SECompList.Add(audioSource);
        }

        // Resets the round-robin position so that the first PlayVoice call uses voice source 0.
        m_VoicePlayIndex = 0;
        for (int ii = 0; ii < VOICE_CHANNEL_MAX; ii++)
        {
            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;

            m_VoiceCompList.Add(audioSource);
        }

    }

    /// <summary>
    /// (ゲーム起動時に呼び出す)
    /// サイレントモード状態をチェック
    /// </summary>
    private void UpdateSilentMode()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Init must precede CreateAudioSources and the volume calls, since it reads the save data
        // and sizes the coroutine lists.
        Init();

        CreateAudioSources();

        // Sets AudioListener.volume to 1. That global value scales all audio, independently of the
        // per-channel products.
        SetMasterVolume(1.0f);


        // The method body is empty, so m_silentModeFlag keeps its Init value of false and the next
        // call sets the silent factor to 1.
        UpdateSilentMode();

        UpdateSilentVolume();
    }

    /// <summary>
    /// When the application resumes, the silent state is re-evaluated so that the factor used in
    /// every channel volume is current again.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            m_activeFlag = false;
        }
        else
        {
            m_activeFlag = true;
            UpdateSilentMode();

            UpdateSilentVolume();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Trace of the counter: frames 1 to 90 hold the volume at 0, frames 91 to 119 rise as
        // (count - 90) / 30 (for example, 105 gives 0.5), and frame 120 restores 1 and stops the
        // counter.
        if (m_resumeBGMCount > 0)
        {
            m_resumeBGMCount++;

            if (m_resumeBGMCount >= 120)
            {
                // 終了
                m_resumeBGMCount = 0;
                m_resumeBGMVolume = 1.0f;
            }
            else if (m_resumeBGMCount > 90)
            {
                // フェードアップ(0.5秒)
                m_resumeBGMVolume = (m_resumeBGMCount - 90) / 30.0f;
            }
            else
            {
                // 音量は0
                m_resumeBGMVolume = 0.0f;
            }
        }

        // The three volumes are re-applied every frame, so changes to the config level, the mute
        // flag or voice ducking take effect without any explicit refresh.
        UpdateBGMVolume();
        UpdateSEVolume();
        UpdateVoiceVolume();
    }

    /// <summary>
    /// Clamps a percentage to the range 0 to 100. For example, 150 becomes 100 and -5 becomes 0.
    /// </summary>
    float CheckVolumeRange(float volume)
    {
        if (volume > 100.0f)
        {
            volume = 100.0f;
        }

        if (volume < 0.0f)
        {
            volume = 0.0f;
        }

        return volume;
    }

    /// <summary>
    /// Clamps pan to the range -15 to 15. Callers divide the result by 15 to get Unity's panStereo
    /// range of -1 to 1, so 7.5 becomes 0.5.
    /// </summary>
    float CheckPanRange(float pan)
    {
        if (pan > 15.0f)
        {
            pan = 15.0f;
        }

        if (pan < -15.0f)
        {
            pan = -15.0f;
        }

        return pan;
    }

    void UpdateSilentVolume()
    {
        if (m_silentModeFlag)
        {
            m_silentModeVol = 0.0f;
        }
        else
        {
            m_silentModeVol = 1.0f;
        }
    }

    /// <summary>
    /// BGM操作
    /// </summary>
    public void SetVolumeBGM(int channel, float volume, float time)
    {
        // The channel must be 0 or 1. Any other value makes the List indexer throw
        // ArgumentOutOfRangeException.
        AudioSource contAudio = m_BGMCompList[channel];

        volume = CheckVolumeRange(volume);
        // The volume is a percentage of the calculated BGM volume. For example, 50 with a
        // calculated volume of 0.8 gives 0.4.
        contAudio.volume = GetCalculateBGMVolume() * volume / 100.0f;
		// The stored handle is what IsBGMPanVolCor checks, and the coroutine sets the entry back
		// to null when it finishes.
		VolCorBGM[channel] = StartCoroutine(CorBGMVolume(channel, contAudio, volume, time));
    }

    /// <summary>
    /// Moves the volume linearly. The per-second step is (target - current) / time, applied as step
    /// * deltaTime each frame; going from 0.2 to 0.8 over 2 seconds moves 0.3 per second. When time
    /// is 0 or less, the volume is set straight to the target.
    /// </summary>
    IEnumerator CorBGMVolume(int channel, AudioSource contAudio, float targetVol, float time)
    {
        if (time > 0.0f)
        {
            // Rate in volume per second, toward the target percent of the calculated BGM volume.
            float fixVol = (GetCalculateBGMVolume() * targetVol / 100.0f - (contAudio.volume)) / time;

            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.volume += fixVol * Time.deltaTime;
                timer += Time.deltaTime;

                yield return null;
            }
        }

        // Snaps to the exact target, because summing deltaTime steps can overshoot or fall short
        // of it.
        contAudio.volume = GetCalculateBGMVolume() * targetVol / 100.0f;

        VolCorBGM[channel] = null;
    }

    public void SetPanBGM(int channel, float pan, float time)
    {
        AudioSource contAudio = m_BGMCompList[channel];

        pan = CheckPanRange(pan);
        // Maps the clamped value to panStereo. For example, -15 becomes fully left (-1) and 0
        // becomes centre.
        contAudio.panStereo = pan / 15.0f;

        PanCorBGM[channel] = StartCoroutine(CorPanBGMVolume(channel, contAudio, pan / 15.0f, time));
    }

    /// <summary>
    /// Works like CorBGMVolume but on panStereo. Going from 0 to 1 over 0.5 seconds moves 2 per
    /// second, and the final line snaps to the target.
    /// </summary>
    IEnumerator CorPanBGMVolume(int channel, AudioSource contAudio, float targetPan, float time)
    {
        if (time > 0.0f)
        {
            float fixPan = (targetPan - (contAudio.panStereo)) / time;

            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.panStereo += fixPan * Time.deltaTime;
                timer += Time.deltaTime;

                yield return null;
            }
        }
        contAudio.panStereo = targetPan;

        PanCorBGM[channel] = null;
    }
    /// <summary>
    /// filenameにはSoundファイル名
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="filename"></param>  
    public void PlayBGM(int channel, string filename,bool i_loopFlag =true,float i_volume =1.0f )
    {
        // An empty name is ignored because an empty entry in m_nowPlayingBGM means the channel is
        // free.
        if (filename == "")
        {
            // An empty name is rejected, which keeps the "" entry meaning a free channel.
            return;
        }
        //同じ曲だったら演奏を止めない
        if (m_nowPlayingBGM[channel] == filename)
        {
            // Replaying the track already on this channel returns here, so playback continues from
            // its current position instead of restarting.
            return;
        }

        m_BGMCompList[channel].Stop();
        // Loads the clip by file name from the SOUND/BGM folder through assetLoader.
        m_BGMCompList[channel].clip = assetLoader.getAudioClip(filename,PathDef.BGMPath);

        // The name is recorded here so that ReplayBGM and GetPlayingBGM can find the track later.
        m_nowPlayingBGM[channel] = filename;
        m_BGMCompList[channel].loop = i_loopFlag;

        // Starts at the full calculated BGM volume (master, config, mute and voice ducking) rather
        // than at a per-call percentage.
        m_BGMCompList[channel].volume = GetCalculateBGMVolume();
        m_BGMCompList[channel].Play();
        
    }

    /// <summary>
    /// Clearing the name frees the channel, so a later PlayBGM with the same file name starts the
    /// track again.
    /// </summary>
    public void StopBGM(int channel)
    {
        m_BGMCompList[channel].Stop();

        m_nowPlayingBGM[channel] = "";
    }

    /// <summary>
    /// Restarts every channel that has a name from the beginning, and forces looping on.
    /// </summary>
    public void ReplayBGM()
    {
        for (int ii = 0; ii < m_nowPlayingBGM.Count; ii++)
        {
            if (m_nowPlayingBGM[ii] != "")
            {
                //PlayBGM関数に実装した再生中のものと演奏しようとしてるもの名前が同一の場合は演奏しないのを避けるためこのコードを追加
                string bgmName = m_nowPlayingBGM[ii];
                m_nowPlayingBGM[ii] = "";
                PlayBGM(ii, bgmName, true, DEFAULT_BGM_VOLUME);
            }
        }
    }

    /// <summary>
    /// Returns the name on the lowest-numbered busy channel. It returns "" when every channel is
    /// free.
    /// </summary>
    public string GetPlayingBGM()
    {
        for (int ii = 0; ii < m_nowPlayingBGM.Count; ii++)
        {
            if (m_nowPlayingBGM[ii] != "")
            {
                return m_nowPlayingBGM[ii];
            }
        }
        return "";
    }

    /// <summary>
    /// This reads the AudioSource directly, so a non-looping track that has ended returns false
    /// even though its name is still in m_nowPlayingBGM.
    /// </summary>
    public bool IsBGMPlaying(int channel)
    {
        return m_BGMCompList[channel].isPlaying;
    }

    /// <summary>
    /// True while either a volume ramp or a pan ramp handle is stored for the channel.
    /// </summary>
    public bool IsBGMPanVolCor(int channel)
    {
        if (VolCorBGM[channel] != null)
        {
            return true;
        }

        if (PanCorBGM[channel] != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// SE操作
    /// </summary>
    public void SetVolumeSE(int channel, float volume, float time)
    {
        // Works the same way as SetVolumeBGM, but on the SE sources and the calculated SE volume.
        AudioSource contAudio = m_SECompList[channel];

        volume = CheckVolumeRange(volume);
        contAudio.volume = GetCalculateSEVolume() * volume / 100.0f;

        VolCorSE[channel] = StartCoroutine(CorSEVolume(channel, contAudio, volume, time));
    }
    /// <summary>
    /// Linear ramp toward the target percentage of the calculated SE volume. The final line snaps
    /// to the exact value and clears the handle.
    /// </summary>
    IEnumerator CorSEVolume(int channel, AudioSource contAudio, float targetVol, float time)
    {
        if (time > 0.0f)
        {
            float fixVol = (GetCalculateSEVolume() * targetVol / 100.0f - (contAudio.volume)) / time;

            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.volume += fixVol * Time.deltaTime;
                timer += Time.deltaTime;

                yield return null;
            }
        }

        contAudio.volume = GetCalculateSEVolume() * targetVol / 100.0f;

        VolCorSE[channel] = null;
    }

    public void SetPanSE(int channel, float pan, float time)
    {
        // The pan range is -15 to 15 and is divided by 15 for panStereo, as for BGM.
        AudioSource contAudio = m_SECompList[channel];

        pan = CheckPanRange(pan);
        contAudio.panStereo = pan / 15.0f;

        PanCorSE[channel] = StartCoroutine(CorPanSEVolume(channel, contAudio, pan / 15.0f, time));
    }
    IEnumerator CorPanSEVolume(int channel, AudioSource contAudio, float targetPan, float time)
    {
        if (time > 0.0f)
        {
            float fixPan = (targetPan - (contAudio.panStereo)) / time;

            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.panStereo += fixPan * Time.deltaTime;
                timer += Time.deltaTime;

                yield return null;
            }
        }
        contAudio.panStereo = targetPan;

        PanCorSE[channel] = null;
    }

    /// <summary>
    /// Chooses the highest-numbered idle SE source. If both sources are busy, the index stays 0 and
    /// channel 0 is restarted with the new clip.
    /// </summary>
    public void PlaySEAutoChannel(string filename
        , bool loop = false,bool i_isOverwrite = true)
    {
        int ii = 0;

        for (int jj = 0; jj < m_SECompList.Count; jj++)
        {
            // The loop keeps scanning after a match, so with both sources idle the last one,
            // channel 1, is chosen.
            if (m_SECompList[jj].isPlaying == false)
            {
                ii = jj;
            }
        }
        m_SECompList[ii].Stop();
        m_SECompList[ii].clip = assetLoader.getAudioClip(filename,PathDef.SEPath);
        m_SECompList[ii].loop = loop;
        m_SECompList[ii].volume = GetCalculateSEVolume();
        m_SECompList[ii].Play();
    }

    public void PlaySE(int channel, string filename, bool loop = false,bool i_isOverwrite = true)
    {
        // With i_isOverwrite false, a channel that is still playing keeps its current sound and
        // the call does nothing.
        if (!i_isOverwrite && m_SECompList[channel].isPlaying)
        {
            return ;
        }
        m_SECompList[channel].Stop();
        // Loads the clip by file name from the SOUND/SE folder through assetLoader.
        m_SECompList[channel].clip = assetLoader.getAudioClip(filename, PathDef.SEPath);
        m_SECompList[channel].loop = loop;
        m_SECompList[channel].volume = GetCalculateSEVolume();
        m_SECompList[channel].Play();
    }

    public void StopSE(int channel)
    {
        if (m_SECompList != null)
        {
            m_SECompList[channel].Stop();
        }
    }

    /// <summary>
    /// True while either a volume ramp or a pan ramp handle is stored for the SE channel.
    /// </summary>
    public bool IsSEPanVolCor(int channel)
    {
        if (VolCorSE[channel] != null)
        {
            return true;
        }

        if (PanCorSE[channel] != null)
        {
            return true;
        }

        return false;
    }

    public bool IsSEPlaying(int channel)
    {
        if (m_SECompList != null)
        {
            return m_SECompList[channel].isPlaying;
        }
        return false;
    }

    /// <summary>
    /// Voice Control
    /// </summary>
    public void SetVolumeVoice(int channel, float volume, float time)
    {
        // Works the same way as SetVolumeBGM, but on the voice source and the calculated voice
        // volume.
        AudioSource contAudio = m_VoiceCompList[channel];

        volume = CheckVolumeRange(volume);
        contAudio.volume = GetCalculateVoiceVolume() * volume / 100.0f;

        VolCorVoice[channel] = StartCoroutine(CorVoiceVolume(channel, contAudio, volume, time));
    }
    /// <summary>
    /// Linear ramp toward the target percentage of the calculated voice volume. The final line
    /// snaps to the exact value and clears the handle.
    /// </summary>
    IEnumerator CorVoiceVolume(int channel, AudioSource contAudio, float targetVol, float time)
    {
        if (time > 0.0f)
        {
            float fixVol = (GetCalculateVoiceVolume() * targetVol / 100.0f - (contAudio.volume)) / time;

            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.volume += fixVol * Time.deltaTime;
                timer += Time.deltaTime;

                yield return null;
            }
        }

        contAudio.volume = GetCalculateVoiceVolume() * targetVol / 100.0f;

        VolCorVoice[channel] = null;
    }

    public void SetPanVoice(int channel, float pan, float time)
    {
        // The pan range is -15 to 15 and is divided by 15 for panStereo, as for BGM.
        AudioSource contAudio = m_VoiceCompList[channel];

        pan = CheckPanRange(pan);
        contAudio.panStereo = pan / 15.0f;

        PanCorVoice[channel] = StartCoroutine(CorPanVoiceVolume(channel, contAudio, pan / 15.0f, time));
    }

    IEnumerator CorPanVoiceVolume(int channel, AudioSource contAudio, float targetPan, float time)
    {
        if (time > 0.0f)
        {
            float fixPan = (targetPan - (contAudio.panStereo)) / time;

            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.panStereo += fixPan * Time.deltaTime;
                timer += Time.deltaTime;

                yield return null;
            }
        }
        contAudio.panStereo = targetPan;

        PanCorVoice[channel] = null;
    }
    private int m_VoicePlayIndex = 0;

    /// <summary>
    /// Uses voice sources in round-robin order and returns the index it chose. With
    /// VOICE_CHANNEL_MAX set to 1, the index is always 0.
    /// </summary>
    public int PlayVoice(string filename,bool isSystem =false)
    {
        AudioSource contAudio = m_VoiceCompList[m_VoicePlayIndex];
        contAudio.playOnAwake = false;
        // The clip is set even when the source is busy, but playback and the name only begin if
        // the source was idle.

        if (isSystem)
            contAudio.clip = assetLoader.getAudioClip(filename ,PathDef.VoicePathSys);
        else
            contAudio.clip = assetLoader.getAudioClip(filename, PathDef.VoicePathCh);
        // Looping is turned off before and again inside the play action, so a voice never repeats.
        contAudio.loop = false;


        Action audioPlayer = delegate ()
        {
            contAudio.Stop();
            contAudio.loop = false;

            // Resets the volume and pan before playback. The next Update replaces this volume with
            // the calculated voice volume.
            contAudio.volume = 1.0f;
            contAudio.panStereo = 0.0f;
            contAudio.Play();
            m_nowPlayingVoice = filename;
        };

        // The index is captured before it advances, so the caller receives the source that was
        // used for this call, whether or not it started playing.
        int result = m_VoicePlayIndex;
        m_VoicePlayIndex++;
        // Wraps the index back to 0 once it reaches the channel count. With one channel, it resets
        // on every call.
        if (m_VoicePlayIndex >= VOICE_CHANNEL_MAX)
            m_VoicePlayIndex = 0;

        if (contAudio.isPlaying == false)
            audioPlayer();

        return result;
    }

    /// <summary>
    /// A single name shared by every voice channel. StopVoice clears it whichever channel is
    /// stopped.
    /// </summary>
    public string m_nowPlayingVoice = "";
    public void StopVoice(int channel)
    {
        m_VoiceCompList[channel].Stop();
        m_nowPlayingVoice = "";
    }

    public bool IsVoicePanVolCor(int channel)
    {
        if (VolCorVoice[channel] != null)
        {
            return true;
        }

        if (PanCorVoice[channel] != null)
        {
            return true;
        }

        return false;
    }

    public bool IsVoicePlaying(int channel)
    {
        if (m_VoiceCompList != null)
        {
            return m_VoiceCompList[channel].isPlaying;
        }
        return false;
    }

    /// <summary>
    /// Only voice channel 0 is checked, together with the shared last-played name.
    /// </summary>
    public bool IsThisVoicePlaying(string voiceName)
    {
        if (m_nowPlayingVoice == voiceName &&
            IsVoicePlaying(0))
            return true;
        else
            return false;
    }
    /// <summary>
    /// Sound Control
    /// </summary>

    public void StopAllSound()
    {
        // StopBGM also clears each BGM name, so afterwards GetPlayingBGM returns "".
        for (int ii = 0; ii < m_BGMCompList.Count; ii++)
        {
            StopBGM(ii);
        }

        for (int ii = 0; ii < m_VoiceCompList.Count; ii++)
        {
            StopVoice(ii);
        }
        for (int ii = 0; ii < m_SECompList.Count; ii++)
        {
            StopSE(ii);
        }
    }

    /// <summary>
    /// Only the silent-mode factor enters the channel products, because m_masterVolume is applied
    /// through AudioListener.
    /// </summary>
    float GetCalculateMasterVolume()
    {
        return m_silentModeVol;
    }

    /// <summary>
    /// Worked example: a silent factor of 1, a config level of 0.8, a mute factor of 1, and a voice
    /// playing with the soften option set (ducking factor 0.5) give 1 * 0.8 * 1 * 0.5 = 0.4.
    /// </summary>
    float GetCalculateBGMVolume()
    {
        if (userDataUtil.optionSaveData.isBGMSoftWhenVoicePlaying == true)
        {
            // Ducking follows voice channel 0 only, and it is re-evaluated on every call, so the
            // BGM returns to full volume on the first frame after the voice ends.
            if (IsVoicePlaying(0))
                m_voiceWithBGMVolume = 0.5f;
            else
                m_voiceWithBGMVolume = 1.0f;
        }
        else
        {
            m_voiceWithBGMVolume = 1.0f;
        }

        return GetCalculateMasterVolume() * m_BGMConfigVolume * m_BGMMuteVolume * m_voiceWithBGMVolume;
    }
    float GetCalculateSEVolume()
    {
        return GetCalculateMasterVolume() * m_SEConfigVolume * m_SEMuteVolume;
    }
    float GetCalculateVoiceVolume()
    {
        return GetCalculateMasterVolume() * m_VoiceConfigVolume * m_VoiceMuteVolume;
    }
    /// <summary>
    /// AudioListener.volume scales everything the listener hears, on top of each source's own
    /// volume.
    /// </summary>
    public void SetMasterVolume(float i_volume)
    {
        m_masterVolume = i_volume;
        AudioListener.volume = m_masterVolume;
    }

    public float GetMasterVolume()
    {
        return m_masterVolume;
    }

    /// <summary>
    /// Values of 1 or more become 1, and values of 0.1 or less become 0, so 0.1 is silent while 0.5
    /// is kept. The new level is applied by the next Update.
    /// </summary>
    public void SetBGMVolume(float i_volume)
    {
        if (i_volume >= 1.0f)
        {
            i_volume = 1.0f;
        }
        else if (i_volume <= 0.1f)
        {
            i_volume = 0.0f;
        }

        m_BGMConfigVolume = i_volume;
    }
    public void SetSEVolume(float i_volume)
    {
        if (i_volume >= 1.0f)
        {
            i_volume = 1.0f;
        }
        else if (i_volume <= 0.1f)
        {
            i_volume = 0.0f;
        }

        m_SEConfigVolume = i_volume;
        // Applied immediately, unlike SetBGMVolume, which waits for the next frame's Update.
        UpdateSEVolume();
    }

    public void SetVoiceVolume(float i_volume)
    {
        if (i_volume >= 1.0f)
        {
            i_volume = 1.0f;
        }
        else if (i_volume <= 0.1f)
        {
            i_volume = 0.0f;
        }

        m_VoiceConfigVolume = i_volume;
        UpdateVoiceVolume();
    }

    public float GetBGMVolume()
    {
        return m_BGMConfigVolume;
    }
    public float GetSEVolume()
    {
        return m_SEConfigVolume;
    }

    public float GetVoiceVolume()
    {
        return m_VoiceConfigVolume;
    }
    /// <summary>
    /// Writes the same calculated volume to every BGM source, with no per-channel factor.
    /// </summary>
    public void UpdateBGMVolume()
    {
        for (int ii = 0; ii < m_BGMCompList.Count; ii++)
        {
            m_BGMCompList[ii].volume = GetCalculateBGMVolume();
        }
    }
    public void UpdateSEVolume()
    {
        for (int ii = 0; ii < m_SECompList.Count; ii++)
        {
            m_SECompList[ii].volume = GetCalculateSEVolume();
        }
    }
    public void UpdateVoiceVolume()
    {
        for (int ii = 0; ii < m_VoiceCompList.Count; ii++)
        {
            m_VoiceCompList[ii].volume = GetCalculateVoiceVolume();
        }
    }

    /// <summary>
    /// The mute factor becomes 1 when enabled and 0 when disabled. The BGM volume picks it up on
    /// the next Update, while SetSEConfigFlag applies its factor immediately.
    /// </summary>
    public void SetBGMConfigFlag(bool i_bool)
    {
        m_BGMConfigFlag = i_bool;
        if (i_bool == true)
        {
            m_BGMMuteVolume = 1.0f;
        }
        else
        {
            m_BGMMuteVolume = 0.0f;
        }
    }

    public void SetSEConfigFlag(bool i_bool)
    {
        m_SEConfigFlag = i_bool;
        if (i_bool == true)
        {
            m_SEMuteVolume = 1.0f;
        }
        else
        {
            m_SEMuteVolume = 0.0f;
        }
        UpdateSEVolume();
    }

    private class AudioClipData
    {
        public string filename;
        public float volume;
        public float pan;

        public AudioClipData(string i_filename, float i_volume)
        {
            this.filename = i_filename;
            this.volume = i_volume;
            this.pan = 0.0f;
        }
    };

    // BGMのチャンネル番号（PlayBGM/StopBGMのchannelに渡す）
    public static class CHANNEL_NUM
    {
        /// <summary>
        /// The only named BGM channel. Channel 1 exists too, because BGM_CHANNEL_MAX is 2.
        /// </summary>
        public const int CH_0 = 0;
    }

    /// <summary>
    /// These counts size the source and coroutine lists. Any channel argument must be below the
    /// matching count.
    /// </summary>
    private const int BGM_CHANNEL_MAX = 2;
    private const int SE_CHANNEL_MAX = 2;
    private const int VOICE_CHANNEL_MAX = 1;

    /// <summary>
    /// Filled once by CreateAudioSources, and each list index is a channel number.
    /// </summary>
    private List<AudioSource> m_BGMCompList = new List<AudioSource>();
    private List<AudioSource> m_SECompList = new List<AudioSource>();
    private List<AudioSource> m_VoiceCompList = new List<AudioSource>();

    /// <summary>
    /// One entry per channel. An entry is null when no ramp of that kind is running.
    /// </summary>
    private List<Coroutine> VolCorBGM = new List<Coroutine>();
    private List<Coroutine> PanCorBGM = new List<Coroutine>();

    private List<Coroutine> VolCorSE = new List<Coroutine>();
    private List<Coroutine> PanCorSE = new List<Coroutine>();

    private List<Coroutine> VolCorVoice = new List<Coroutine>();
    private List<Coroutine> PanCorVoice = new List<Coroutine>();

    /// <summary>
    /// One name per BGM channel, where "" means free. The list is public, so outside code can read
    /// it and also change it.
    /// </summary>
    public List<string> m_nowPlayingBGM = new List<string>();
}
