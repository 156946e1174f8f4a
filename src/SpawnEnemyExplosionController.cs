using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of the explosion shown where an enemy dies; the explosion stops itself after its timeLife
/// and is free again once inactive.
/// </summary>
public class SpawnEnemyExplosionController : SingletonMonoBehaviour<SpawnEnemyExplosionController>
{
    public Gameplay.EffectsController explosionPrefab;

    private List<Gameplay.EffectsController> pool = new List<Gameplay.EffectsController>();

    public Gameplay.EffectsController Get()
    {
        Gameplay.EffectsController explosion = Gameplay.EffectsController.TakeFree(pool, explosionPrefab, transform);
        explosion.Play();
        return explosion;
    }
}
