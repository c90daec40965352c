// Stand-in for Coffee.UIEffects, a renderer effect: the component only holds its settings.
namespace Coffee.UIEffects
{
    public enum EffectMode { None, Grayscale, Sepia, Nega }
    public enum ColorMode { Multiply }
    public enum BlurMode { None, DetailBlur }

    public class UIEffect : UnityEngine.MonoBehaviour
    {
        public EffectMode effectMode;
        public float effectFactor = 1f;
        public ColorMode colorMode;
        public float colorFactor = 1f;
        public BlurMode blurMode;
        public float blurFactor = 1f;
    }
}
