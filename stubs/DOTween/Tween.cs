// Stand-in for DOTween's Tween: a timed change that the frame loop advances (see DOTween.Update).
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal TweenPath path;
        internal bool lookAt;
        internal bool active = true;
        private float position;
        private bool started;

        /// <summary>
        /// With complete, a running tween with a set number of loops first jumps to its end and
        /// calls OnComplete.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (complete && active && loops >= 0)
            {
                Advance(float.MaxValue);
            }
            active = false;
        }

        internal virtual bool Targets(object obj)
        {
            return target == obj;
        }

        /// <summary>
        /// Moves the tween on by dt seconds; returns the time left over once it has ended, or -1 while
        /// it runs. Like DOTween's safe mode, a tween whose target was destroyed dies without OnComplete.
        /// </summary>
        internal virtual float Advance(float dt)
        {
            Object obj = target as Object;
            if ((object)obj != null && !obj)
            {
                Kill();
                return 0f;
            }
            position += dt;
            if (position < delay)
            {
                return -1f;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            float t = position - delay;
            if (loops >= 0 && t >= duration * loops)
            {
                Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                Complete();
                return t - duration * loops;
            }
            int loop = (int)(t / duration);
            float p = t / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            Apply(Eased(p));
            return -1f;
        }

        internal virtual void Startup()
        {
        }

        internal virtual void Apply(float p)
        {
        }

        internal void Complete()
        {
            active = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private float Eased(float p)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return p * p;
                case Ease.OutQuad:
                    return p * (2f - p);
                case Ease.InOutQuad:
                    return p < 0.5f ? 2f * p * p : -1f + (4f - 2f * p) * p;
                default:
                    return p;
            }
        }
    }
}
