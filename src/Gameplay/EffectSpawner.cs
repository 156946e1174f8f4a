using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Pools the effects by key; an instance is free again once it is inactive (stopped).
    /// </summary>
    public class EffectSpawner : SingletonMonoBehaviour<EffectSpawner>
    {
        [SerializeField] private List<EffectsController> effectPrefabs = new List<EffectsController>();

        private Dictionary<EffectKey, List<EffectsController>> pools = new Dictionary<EffectKey, List<EffectsController>>();

        public EffectsController Spawn(EffectKey key)
        {
            List<EffectsController> pool;
            if (!pools.TryGetValue(key, out pool))
            {
                pool = new List<EffectsController>();
                pools.Add(key, pool);
            }

            // A key with no prefab leaves prefab null, and Instantiate then throws.
            EffectsController prefab = effectPrefabs.Find(item => item.key == key);
            EffectsController effect = EffectsController.TakeFree(pool, prefab, transform);
            effect.gameObject.SetActive(true);
            return effect;
        }

        public EffectsController Spawn(EffectKey key, Vector3 position, Quaternion rotation)
        {
            EffectsController effect = Spawn(key);
            effect.transform.position = position;
            effect.transform.rotation = rotation;
            return effect;
        }
    }
}
