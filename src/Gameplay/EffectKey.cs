namespace Gameplay
{
    /// <summary>
    /// Names the effect prefabs of EffectSpawner; None means no effect.
    /// </summary>
    public enum EffectKey
    {
        None,
        ExplosionEnemy2,
        Smudge1,
        CarTires
    }
}
