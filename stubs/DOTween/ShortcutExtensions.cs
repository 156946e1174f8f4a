// Stand-in for DOTween's shortcut extension methods: each makes a tween of one property and hands it to the frame loop.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.Kill(target, complete);
            DOTween.Kill(target.transform, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.position, p => target.position = Snap(start + (endValue - start) * p, snapping));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.localPosition, p => target.localPosition = Snap(start + (endValue - start) * p, snapping));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.localScale, p => target.localScale = start + (endValue - start) * p);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// A new random offset within strength vibrato times a second, fading out, back at the start
        /// position at the end. randomness (an angle in DOTween) is not used.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            Vector3 offset = Vector3.zero;
            int shake = -1;
            Tweener t = To(target, duration, () => start = target.localPosition, p =>
            {
                int n = (int)(p * duration * vibrato);
                if (n != shake)
                {
                    shake = n;
                    offset = new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z);
                }
                target.localPosition = Snap(start + offset * (1f - p), snapping);
            });
            t.ease = Ease.Linear;
            return t;
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            return DOTween.Add(Path(target, path, duration, pathType));
        }

        /// <summary>
        /// Reveals endValue from its start, one more character as time goes on.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            return To(target, duration, null, p => target.text = endValue.Substring(0, (int)(p * endValue.Length)));
        }

        /// <summary>
        /// A path tween from the target's current position through path, not yet handed to the frame
        /// loop. With look-at, the target turns about z to face the way it goes (sprites face up, hence +90).
        /// </summary>
        internal static Tweener Path(Transform target, Vector3[] path, float duration, PathType pathType)
        {
            Tweener t = new Tweener();
            TweenPath p = new TweenPath(target.position, path, pathType);
            t.target = target;
            t.duration = duration;
            t.path = p;
            t.apply = v =>
            {
                target.position = p.Point(v);
                if (t.lookAt)
                {
                    Vector3 d = p.Direction(v);
                    target.rotation = Quaternion.AngleAxis(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg + 90f, Vector3.forward);
                }
            };
            return t;
        }

        private static Tweener To(object target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.duration = duration;
            t.startup = startup;
            t.apply = apply;
            return DOTween.Add(t);
        }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z)) : v;
        }
    }
}
