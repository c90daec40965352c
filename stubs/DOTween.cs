// Stand-in for DOTween (DG.Tweening), a tweening library, so it does the work: a tween moves its
// value from start to end over its duration with its ease as frames run, honours SetDelay and
// SetLoops (Restart, Yoyo; -1 repeats for ever) and calls OnComplete at the end. DOKill stops the
// tweens of a target, DOComplete jumps them to their end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only OutQuad and InCirc exist in this stub, while DOTween's Ease enum has many more curves.
    /// OutQuad is the default in both.
    /// </summary>
    public enum Ease { OutQuad, InCirc }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        /// <summary>OutQuad, the library's default, or InCirc.</summary>
        internal static float Evaluate(Ease e, float t)
        {
            return e == Ease.InCirc ? 1 - (float)Math.Sqrt(1 - t * t) : 1 - (1 - t) * (1 - t);
        }

        /// <summary>Advances the tween; true when it has finished.</summary>
        internal bool Step(float dt)
        {
            if (killed) return true;
            if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
            elapsed += dt;
            while (duration <= 0 || elapsed >= duration)
            {
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops) { End(); return true; }
                elapsed = duration <= 0 ? 0 : elapsed - duration;
                if (duration <= 0) break;
            }
            float t = duration <= 0 ? 1 : elapsed / duration;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) t = 1 - t;
            apply(Evaluate(ease, t));
            return false;
        }

        internal void End()
        {
            bool back = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            apply(back ? 0f : 1f);
            killed = true;
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        /// <summary>
        /// Tweens advance only when StepAll is called with an elapsed time, whereas DOTween updates
        /// its tweens by itself every frame.
        /// </summary>
        internal static void StepAll(float dt)
        {
            foreach (var t in tweens.ToArray())
                if (t.Step(dt)) tweens.Remove(t);
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!ReferenceEquals(t.target, target)) continue;
                tweens.Remove(t);
                if (complete) t.End(); else t.killed = true;
                n++;
            }
            return n;
        }

        internal static Tween To(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float start = get();
            var tw = new Tween { target = target, duration = duration };
            tw.apply = k => set(start + (end - start) * k);
            return Add(tw);
        }

        internal static Tween To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 start = get();
            var tw = new Tween { target = target, duration = duration };
            tw.apply = k => set(start + (end - start) * k);
            return Add(tw);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease e) where T : Tween { t.ease = e; return t; }
        public static T SetDelay<T>(this T t, float d) where T : Tween { t.delay = d; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t.loops = loops; t.loopType = type; return t; }
        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { t.onComplete = cb; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform t, float end, float duration)
        {
            return DOTween.To(t, () => t.localScale, v => t.localScale = v, new Vector3(end, end, end), duration);
        }
        public static Tween DOLocalMoveX(this Transform t, float end, float duration)
        {
            return DOTween.To(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), end, duration);
        }
        public static Tween DOLocalMoveY(this Transform t, float end, float duration)
        {
            return DOTween.To(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), end, duration);
        }
        public static Tween DOFade(this CanvasGroup g, float end, float duration)
        {
            return DOTween.To(g, () => g.alpha, v => g.alpha = v, end, duration);
        }
        public static int DOKill(this Component c, bool complete = false) { return DOTween.Kill(c, complete); }
        public static int DOComplete(this Component c) { return DOTween.Kill(c, true); }
    }
}
