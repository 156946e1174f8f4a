using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Tyre marks under a car enemy: follows the car every frame at the car's speed (1 is full
    /// speed) until Stop sends it back to the EffectSpawner pool.
    /// </summary>
    public class CareTiresController : EffectsController
    {
        [HideInInspector] public float speed;

        public void Init(Transform target, float speed)
        {
            followed = target;
            SetSpeed(speed);
            Play();
            Follow();
        }

        public void SetSpeed(float speed)
        {
            this.speed = speed;
        }
    }
}
