// Stand-in for DOTween's Sequence: plays its appended tweens one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        private readonly List<Tween> tweens = new List<Tween>();
        private int index;

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            tweens.Add(t);
            return this;
        }

        internal override bool Targets(object obj)
        {
            foreach (Tween t in tweens)
            {
                if (t.Targets(obj))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike DOTween, the sequence's own delay, loops and ease go unused; only each nested
        /// tween's settings apply.
        /// </summary>
        internal override float Advance(float dt)
        {
            while (index < tweens.Count)
            {
                if (tweens[index].active)
                {
                    dt = tweens[index].Advance(dt);
                    if (dt < 0f)
                    {
                        return -1f;
                    }
                }
                index++;
            }
            Complete();
            return dt;
        }
    }
}
