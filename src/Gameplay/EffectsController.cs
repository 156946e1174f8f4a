using System.Collections;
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
            gameObject.SetActive(false);
        }
    }
}
