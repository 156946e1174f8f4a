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
            base.Play();
            Follow();
        }

        public override void Stop()
        {
            target = null;
            base.Stop();
        }

        // LateUpdate, so the tail is placed after the rocket has moved this frame.
        private void LateUpdate()
        {
            Follow();
        }

        private void Follow()
        {
            if (target)
            {
                transform.position = target.transform.position;
                transform.rotation = target.transform.rotation;
            }
        }
    }
}
