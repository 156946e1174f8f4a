/*
 * Three states for a tower upgrade button: affordable, not affordable, or at the top level.
 */
namespace Gameplay
{
    public enum CanUpgradeStatus
    {
        CanUpgrade,
        CannotUpgrade,
        MaxUpgrade
    }
}
