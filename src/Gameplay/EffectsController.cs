using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Base of the pooled effects: Stop hides the object, and a hidden effect is free for its pool
    /// to hand out again.
    /// </summary>
    public class EffectsController : MonoBehaviour
    {
        /// <summary>
        /// The key EffectSpawner finds this prefab under.
        /// </summary>
        public EffectKey key;
        /// <summary>
        /// Seconds from enabling until the effect stops by itself; 0 or less waits for Stop.
        /// </summary>
        public float timeLife;
        /// <summary>
        /// What the effect sits on every frame, after it has moved; null for an effect that stays.
        /// </summary>
        protected Transform followed;

        /// <summary>
        /// A hidden (free) instance from the pool, or a new copy of the prefab parented under
        /// parent and added to the pool; the caller shows it.
        /// </summary>
        public static T TakeFree<T>(List<T> pool, T prefab, Transform parent) where T : EffectsController
        {
            foreach (T item in pool)
            {
                if (!item.gameObject.activeSelf)
                {
                    return item;
                }
            }
            T effect = Instantiate(prefab);
            effect.transform.SetParent(parent);
            pool.Add(effect);
            return effect;
        }

        private void OnEnable()
        {
            if (timeLife > 0)
            {
                StartCoroutine(StopAfter(timeLife));
            }
        }

        private IEnumerator StopAfter(float time)
        {
            yield return new WaitForSeconds(time);
            Stop();
        }

        public virtual void Play()
        {
            gameObject.SetActive(true);
        }

        public virtual void Stop()
        {
            followed = null;
            gameObject.SetActive(false);
        }

        // LateUpdate, so the effect is placed after what it follows has moved this frame.
        private void LateUpdate()
        {
            Follow();
        }

        protected void Follow()
        {
            if (followed)
            {
                transform.position = followed.position;
                transform.rotation = followed.rotation;
            }
        }
    }
}
