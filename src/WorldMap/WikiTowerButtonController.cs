/*
 * Handles one tower button in the wiki. The tower id equals the list index, which picks the icon
 * sprite and names the GameObject. Selecting the button stores its index on the tower scroll view.
 */
namespace WorldMap
{
    using UnityEngine;

    public class WikiTowerButtonController : WikiItemButton
    {
        public override void Awake()
        {
            base.Awake();
            wikiItemType = WikiItemType.Tower;
        }
        protected override void SetItemId()
        {
            base.SetItemId();
            // Index and id match, so button 2 shows tower 2.
            itemId = index;
        }
        protected override void SetSprite()
        {
            base.SetSprite();
            // Index 2 loads the sprite "tower_icon_2"; the icon is then sized to the sprite's own
            // pixel size.
            icon.spriteName = "tower_icon_" + itemId;
            NGUITools.SetNativeSize(icon);
        }
        protected override void SetItemSelectedId()
        {
            base.SetItemSelectedId();
            WikiPopupManager.Instance.wikiScrollViewTowerController.itemSelectedId = index;
        }

        protected override void SetImageSize()
        {
            base.SetImageSize();
            // A value of 100 becomes a scale of 1 in the content panel, so towers keep their
            // natural image size.
            imageSizePercent = 100;
        }

        protected override void SetGameObjectName()
        {
            base.SetGameObjectName();
            // Names clones "Tower button 0", "Tower button 1" and so on, so they are easy to find
            // in the hierarchy.
            gameObject.name = "Tower button " + itemId.ToString();
        }
    }
}
