/*
 * The three kinds of entry the wiki can show.
 */
namespace WorldMap
{
    public enum WikiItemType
    {
        Tower,
        Eenemy,
        Weapon
    }
}
