/*
 * Plays a video clip loaded from Resources on a VideoPlayer child and fades its CanvasGroup in. It
 * stops on a next-message input, unless inputEvent.cannotSkipMovie is set, or when a clip that
 * does not loop reaches its end. play calls init every time to cancel any old fade and cache the
 * components, and stop deactivates the object and unloads the clip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Video;

public class movieController : MonoBehaviour
{
    public GameObject moviePlayerObj;
	private VideoPlayer moviePlayer;
    private bool isPlay;
    private spriteBase background;

	private VideoClip rscVideoClip;

    private void Update()
    {
        if (inputEvent.Instance.isMessageNextEvent())
        {
            if (inputEvent.cannotSkipMovie == false)
            {
                stop();
            }
        }
    }

    void init()
    {
		gameObject.SetActive(true);
		moviePlayerObj.SetActive(false);
		moviePlayerObj.GetComponent<CanvasGroup>().DOKill();
		moviePlayerObj.GetComponent<CanvasGroup>().alpha = 0;
        // background is set only here, so Setpriority needs play to have run first.
        background = GetComponent<spriteBase>();
		moviePlayer = moviePlayerObj.GetComponent<VideoPlayer>();
    }

	public void play(string filename,bool loop=false)
	{
        init();

        // The loading UI and CPU boost cover only the synchronous Resources.Load.
        OnLoadingUI.Instance.Activate();
		NS_CpuBoost.Instance.ActivateFastLoad();
		rscVideoClip = Resources.Load<VideoClip>("VideoClip/" + filename);
        OnLoadingUI.Instance.Deactivate();
		NS_CpuBoost.Instance.RestoreToNormal();

		// The fade starts after 0.5 seconds and takes 0.5 seconds. DOKill in init and stop cancels
		// a fade that has not finished.
		moviePlayerObj.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetDelay(0.5f);

        // Volume is (level + 1) / 10, so BGM level 4 plays at 0.5.
        var videoVolume = (userDataUtil.optionSaveData.BGMVolumeLV + 1) / 10f;

        moviePlayer.clip = rscVideoClip;
		moviePlayer.SetDirectAudioVolume(0, videoVolume);

		// The end of the clip stops playback unless it loops. The handler is added once.
		moviePlayer.loopPointReached -= onLoopPointReached;
		moviePlayer.loopPointReached += onLoopPointReached;

        moviePlayer.isLooping = loop;

        moviePlayerObj.SetActive(true);
        isPlay = true;

	}

	void onLoopPointReached(VideoPlayer vp)
	{
		if (!vp.isLooping)
		{
			stop();
		}
	}

	public void stop()
	{
		// Rewinds the player, detaches the clip and releases its target texture. Deactivating the
		// object also stops Update from checking input.
		moviePlayer.frame = 0;
		moviePlayer.clip = null;
		moviePlayer.targetTexture.Release();

        moviePlayerObj.GetComponent<CanvasGroup>().DOKill();
        this.gameObject.SetActive (false);
        isPlay = false;

		// ビデオファイルを明示的にアンロード
		if (rscVideoClip != null)
		{
			Resources.UnloadAsset(rscVideoClip);
			rscVideoClip = null;
		}
	}

	public void SetPos()
    {
    }

    public void Setpriority(string pri)
    {
        int priority = constValue.GetIntValue(pri);
        background.priority = priority;

        // spriteLayer re-sorts after the new priority is written.
        spriteLayer.Instance.updatePriority();

    }

    public bool isPlaying()
    {
        return isPlay;
    }

}
