/*
 * Six damage effect kinds, as plain enum values numbered 0 to 5.
 */
namespace Gameplay
{
    public enum DamageFXType
    {
        Burning,
        Ice,
        FireRed,
        FireBlue,
        Brightness,
        Toxic
    }
}
