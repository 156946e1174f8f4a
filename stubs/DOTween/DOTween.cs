// Stand-in for DOTween's static class: keeps the live tweens and advances them on the frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static TweenDriver driver;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static void Kill(object target, bool complete = false)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.Targets(target))
                {
                    t.Kill(complete);
                }
            }
        }

        /// <summary>
        /// The driver object is made on the first tween and again after it was destroyed (a reset);
        /// the tweens of the destroyed world go with it.
        /// </summary>
        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<TweenDriver>();
            }
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// Scaled time, so Time.timeScale pauses or speeds every tween; tweens made during this
        /// update start on the next one.
        /// </summary>
        internal static void Update(float dt)
        {
            tweens.RemoveAll(t => !t.active);
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active)
                {
                    t.Advance(dt * t.timeScale);
                }
            }
        }
    }
}
