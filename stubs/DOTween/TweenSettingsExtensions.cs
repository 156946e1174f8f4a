// Stand-in for DOTween's tween settings (chained after a shortcut) and PathLength.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Waits once before the first loop.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// loops -1 repeats forever (never completes); Yoyo plays every other loop backwards.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetLookAt<T>(this T t, float lookAhead) where T : Tween
        {
            t.lookAt = true;
            return t;
        }

        public static float PathLength(this Tween t)
        {
            return t.path != null ? t.path.length : -1f;
        }
    }
}
