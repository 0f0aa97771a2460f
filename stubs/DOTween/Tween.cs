// Stand-in for DOTween's Tween, Tweener and Sequence: tweens that advance in the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween has many more eases, such as sine, cubic, elastic and bounce, but this stub has only
    /// these four, and Eval falls back to Linear.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad }

    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360, WorldAxisAdd and LocalAxisAdd, but only Fast
    /// exists here.
    /// </summary>
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target, id;
        internal float delay, duration, elapsed;
        internal int loops = 1, lastLoop;
        internal LoopType loopType;
        internal bool relative, ignoreTimeScale, started, killed, completed, inSequence;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal TweenCallback onComplete, onUpdate;

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete && loops >= 0) Goto(delay + duration * loops);
            killed = true;
        }

        internal float Full { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

        // Moves the tween to time t (delay included) and fires its callbacks.
        internal void Goto(float t)
        {
            if (t < delay || completed) return;
            if (!started) { started = true; Startup(); }
            float p = t - delay;
            if (p >= Full - delay)
            {
                lastLoop = loops - 1;
                ApplyAt(duration);
                completed = true;
                if (onUpdate != null) onUpdate();
                if (onComplete != null) onComplete();
                return;
            }
            int loop = duration > 0 ? (int)(p / duration) : 0;
            if (loop != lastLoop) { NewLoop(); lastLoop = loop; }
            ApplyAt(p - loop * duration);
            if (onUpdate != null) onUpdate();
        }

        void ApplyAt(float pos)
        {
            float x = duration > 0 ? Mathf.Clamp01(pos / duration) : 1;
            if (loopType == LoopType.Yoyo && lastLoop % 2 == 1) x = 1 - x;
            Apply(curve != null ? curve.Evaluate(x) : Eval(ease, x), loopType == LoopType.Incremental ? lastLoop : 0);
        }

        internal static float Eval(Ease e, float x)
        {
            switch (e)
            {
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return x * (2 - x);
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x);
                default: return x;
            }
        }

        internal virtual void NewLoop() { }
        internal abstract void Startup();
        internal abstract void Apply(float k, int increments);
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float, int> apply;
        internal override void Startup() { startup(); }
        internal override void Apply(float k, int increments) { apply(k, increments); }

        // A tween from the getter's value at start to end (or to start+end when relative).
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, Func<T, T, T> sub, Func<T, T> absoluteEnd = null)
        {
            var t = new Tweener { target = target, duration = duration };
            T from = default(T), to = default(T);
            t.startup = () =>
            {
                from = get();
                to = t.relative ? add(from, end) : absoluteEnd != null ? absoluteEnd(from) : end;
            };
            t.apply = (k, n) =>
            {
                T v = lerp(from, to, k);
                for (int i = 0; i < n; i++) v = add(v, sub(to, from));
                set(v);
            };
            DOTween.Add(t);
            return t;
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        /// <summary>
        /// Append is the only way to build a sequence in this stub, whereas DOTween's Sequence also
        /// offers Join, Insert, Prepend, AppendInterval and AppendCallback.
        /// </summary>
        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            t.inSequence = true;
            items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.Full;
            return this;
        }

        internal override void Startup() { }

        // Finishes what the last loop left and rewinds the children for the next.
        internal override void NewLoop()
        {
            foreach (var it in items) it.Value.Goto(duration - it.Key);
            foreach (var it in items) it.Value.completed = false;
        }

        internal override void Apply(float k, int increments)
        {
            foreach (var it in items) it.Value.Goto(k * duration - it.Key);
        }
    }
}
