using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Tail effect that sits on its target (a point on a rocket) every frame until Stop sends it
    /// back to the EffectSpawner pool.
    /// </summary>
    public class RocketTailController : EffectsController
    {
        public GameObject target;

        public override void Play()
        {
            followed = target.transform;
            base.Play();
            Follow();
        }

        public override void Stop()
        {
            target = null;
            base.Stop();
        }
    }
}
