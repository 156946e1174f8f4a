namespace Gameplay
{
    /// <summary>
    /// How the tower popup shows damage: per second, or per shot times the bullets in one turn.
    /// </summary>
    public enum DamageViewType
    {
        DmgPerSecend,
        DmgOneShoot
    }
}
