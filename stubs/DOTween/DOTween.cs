// Stand-in for DOTween's static API (DOTween, DOVirtual) and its chain settings: runs the live tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.FrameTick += Update;
            EngineHost.Resetting += tweens.Clear;
        }

        internal static void Add(Tween t) { tweens.Add(t); }
        internal static void Remove(Tween t) { tweens.Remove(t); }

        // Advances every playing tween; scaled time unless SetUpdate(true).
        static void Update(float scaledDt, float unscaledDt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                var o = t.target as UnityEngine.Object;
                if (!ReferenceEquals(o, null) && o == null) { t.killed = true; continue; }
                try
                {
                    t.elapsed += t.ignoreTimeScale ? unscaledDt : scaledDt;
                    t.Goto(t.elapsed);
                    if (t.completed) t.killed = true;
                }
                catch (Exception e)
                {
                    t.killed = true;
                    EngineHost.ReportException(e);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Tweener.Make(null, getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b, (a, b) => a - b);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        // Kills the tweens whose target or id is targetOrId.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || !(Equals(t.target, targetOrId) || Equals(t.id, targetOrId))) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var t = DOTween.To(() => 0f, x => { }, 1f, 0f);
            t.delay = delay;
            t.ignoreTimeScale = ignoreTimeScale;
            t.onComplete = callback;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// An Ease here drops any curve set before it, and there are no overshoot or amplitude and
        /// period overloads, which DOTween has.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }
}
