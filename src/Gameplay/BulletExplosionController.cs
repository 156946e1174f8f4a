/*
 * Plays a pooled particle explosion and returns it to SpawnBulletExplosionController once its
 * particles finish.
 */
using UnityEngine;

namespace Gameplay
{
    public class BulletExplosionController : EffectsController
    {
        /// <summary>
        /// Index of this effect's pool list.
        /// </summary>
        public int id;

        protected ParticleSystem parSystem;

        void Awake()
        {
            parSystem = GetComponent<ParticleSystem>();
        }

        public override void Play()
        {
            base.Play();
            parSystem.Play();
        }

        public override void Stop()
        {
            base.Stop();
            parSystem.Stop();
            this.gameObject.SetActive(false);
        }

        void Update()
        {
            if(!parSystem.IsAlive()) {
                // ReturnPool deactivates the object through Stop, so Update stops and the effect
                // is pushed once per play.
                ReturnPool();
            }
        }

        public void ReturnPool()
        {
            SingletonMonoBehaviour<SpawnBulletExplosionController>.Instance.Push(this);
            this.Stop();
        }
    }
}
