/*
 * Names the five kinds of item the shop offers.
 */
namespace WorldMap
{
    public enum ShopItemType
    {
        Restore,
        RemoveAd,
        BuyAll,
        Weapon,
        Tower
    }
}
