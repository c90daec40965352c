// Stand-in for Unity's video player (UnityEngine.Video): a placeholder clip has no frames, so a clip
// that is played reaches its end on the next frame and raises loopPointReached (unless it loops).
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : MonoBehaviour
    {
        public VideoClip clip;
        public bool isLooping;
        public bool playOnAwake = true;
        public long frame;
        public RenderTexture targetTexture;
        public bool isPlaying { get; private set; }
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        float played;

        public void Play() { isPlaying = clip != null; played = 0; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; frame = 0; }
        public void SetDirectAudioVolume(ushort track, float v) { }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void Update()
        {
            if (!isPlaying) return;
            played += Time.deltaTime;
            if (played < clip.length) return;
            if (!isLooping) isPlaying = false;
            played = 0;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.Audio
{
    // Named by a using directive only; nothing of it is called.
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.Networking
{
    // Named by a using directive only; nothing of it is called.
    public class UnityWebRequest { }
}
