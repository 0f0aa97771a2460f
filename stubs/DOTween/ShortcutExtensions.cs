// Stand-in for DOTween's DO* shortcut methods on engine objects (the ones the game calls).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener V3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, Func<Vector3, Vector3> absoluteEnd = null)
        {
            return Tweener.Make(target, get, set, end, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b, (a, b) => a - b, absoluteEnd);
        }

        static Tweener Col(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return Tweener.Make(target, get, set, end, duration,
                (a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a),
                (a, b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a));
        }

        // Euler tween; Fast turns each axis the short way round (270 degrees away turns -90).
        static Tweener Rot(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return V3(t, get, set, end, duration, from =>
                from + new Vector3(Mathf.DeltaAngle(from.x, end.x), Mathf.DeltaAngle(from.y, end.y), Mathf.DeltaAngle(from.z, end.z)));
        }

        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMove, DOAnchorPos3D and DOSizeDelta,
        /// whereas in DOTween true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        /// <summary>
        /// The mode argument is not read, so every rotation turns each axis the short way round, as
        /// DOTween's Fast mode does.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rot(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rot(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            return V3(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration);
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return Col(g, () => g.color, c => g.color = c, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
        {
            return Col(r, () => r.color, c => r.color = c, endValue, duration);
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            return Col(m, () => m.color, c => m.color = c, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            var t = DOTween.To(() => g.alpha, a => g.alpha = a, endValue, duration);
            t.target = g;
            return t;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
