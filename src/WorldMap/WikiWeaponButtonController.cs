/*
 * Handles one weapon button in the wiki. The id equals the list index and picks the icon sprite.
 * Selecting the button stores its index on the weapon scroll view. imageSizePercent stays 0, but
 * the content panel only uses it to scale images for towers and enemies.
 */
namespace WorldMap
{
    public class WikiWeaponButtonController : WikiItemButton
    {
        public override void Awake()
        {
            base.Awake();
            wikiItemType = WikiItemType.Weapon;
        }
        protected override void SetItemId()
        {
            base.SetItemId();
            itemId = index;
        }
        protected override void SetSprite()
        {
            base.SetSprite();
            // Index 1 loads "weapon_icon_1", and the icon is sized to match the sprite.
            icon.spriteName = "weapon_icon_" + itemId;
            NGUITools.SetNativeSize(icon);
        }
        protected override void SetItemSelectedId()
        {
            base.SetItemSelectedId();
            WikiPopupManager.Instance.wikiScrollViewWeaponController.itemSelectedId = index;
        }
    }
}
