/// <summary>
/// Difficulty; the value is also the enemy level passed to EnemyParameter.
/// </summary>
public enum BattleLevel
{
    Normal,
    Hard,
    Nightmare
}
