// Stand-in for DOTween's Tweener: a tween of one value, set up by the shortcut that made it.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal override void Startup()
        {
            if (startup != null)
            {
                startup();
            }
        }

        internal override void Apply(float p)
        {
            apply(p);
        }
    }
}
