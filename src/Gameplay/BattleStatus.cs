/*
 * The two ways a battle ends: the player wins or loses.
 */
namespace Gameplay
{
    public enum BattleStatus
    {
        Victory,
        Defeat
    }
}
