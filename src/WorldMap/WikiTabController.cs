/*
 * Wiki tab buttons used as toggle members. A click tells the ToggleMemberController on the same
 * object that it is selected. Selected shows the label and sprite in opaque white, and UnSelected
 * makes them half transparent. The tower and weapon subclasses also enable or disable their scroll
 * view through the WikiPopupManager singleton, and on selection switch the item content panel to
 * their category.
 */
using Parameter;
using UnityEngine;
namespace WorldMap
{
    public class WikiTabController : ButtonController, IToggle
    {
        [SerializeField] private UILabel buttonName;
        private UISprite buttonImage;
        private float deltaTimeEffect = 0.2f;

        private void Start()
        {
            // buttonImage is cached here, but Selected and UnSelected fetch the UISprite again
            // with GetComponent.
            buttonImage = GetComponent<UISprite>();
        }

        public override void OnClick()
        {
            base.OnClick();
            // A ToggleMemberController must be on the same game object, or this call throws.
            GetComponent<ToggleMemberController>().Selected();
        }

        /// <summary>
        /// ContextMenu lets this state be run from the component's context menu in the Unity
        /// editor.
        /// </summary>
        [ContextMenu("Selected")]
        public virtual void Selected()
        {
            buttonName.color = Color.white;
            GetComponent<UISprite>().color = Color.white;
        }

        [ContextMenu("UnSelected")]
        public virtual void UnSelected()
        {
            // Keeps the label's current RGB and sets alpha to 0.5. After Selected, the label
            // becomes white at alpha 0.5.
            buttonName.color = new Color(buttonName.color.r, buttonName.color.g, buttonName.color.b, .5f);
            // The sprite color is built from the label's RGB, not its own, so both end up the same
            // half-transparent color.
            GetComponent<UISprite>().color = new Color(buttonName.color.r, buttonName.color.g, buttonName.color.b, .5f);
        }
    }
    public class WikiTowerTabController : WikiTabController
    {
        public override void Selected()
        {
            base.Selected();
            // The styling runs first, then the tower list is shown and the content panel switches
            // to tower entries. WikiPopupManager must already exist at this point.
            SingletonMonoBehaviour<WikiPopupManager>.Instance.wikiScrollViewTowerController.Enable();
            SingletonMonoBehaviour<WikiPopupManager>.Instance.wikiItemContentController.ShowForTower();
        }
        public override void UnSelected()
        {
            base.UnSelected();
            SingletonMonoBehaviour<WikiPopupManager>.Instance.wikiScrollViewTowerController.Disable();
        }
    }
    public class WikiWeaponTabController : WikiTabController
    {
        [ContextMenu("Selected")]
        public override void Selected()
        {
            base.Selected();
            // Same pattern as the tower tab, applied to the weapon scroll view and weapon content.
            SingletonMonoBehaviour<WikiPopupManager>.Instance.wikiScrollViewWeaponController.Enable();
            SingletonMonoBehaviour<WikiPopupManager>.Instance.wikiItemContentController.ShowForWeapon();
        }
        [ContextMenu("UnSelected")]
        public override void UnSelected()
        {
            base.UnSelected();
            SingletonMonoBehaviour<WikiPopupManager>.Instance.wikiScrollViewWeaponController.Disable();
        }
    }
}
