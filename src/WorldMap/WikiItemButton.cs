/*
 * Base class for buttons in a wiki list. Init stores the list index, then calls overridable hooks
 * in order: id, image size, sprite and object name. The hooks are ordered so that each one can use
 * the id set before it. A click, or the default selection, marks the button in its toggle group
 * and sends its data to the content panel. Selected and UnSelected switch between full and half
 * opacity.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiItemButton : ButtonController, IToggle
    {
        public WikiItemButton()
        {
            selectedColor = Color.white;
            // Unselected items show at half alpha, with the same white tint.
            unSelectedColor = new Color(1f, 1f, 1f, 0.5f);
        }

        protected int index;
        protected int itemId;
        /// <summary>
        /// Stays 0 unless a subclass sets it; the content panel divides it by 100 to get an image
        /// scale.
        /// </summary>
        protected int imageSizePercent = 0;
        /// <summary>
        /// Set by each subclass in Awake, which runs on instantiation before Init.
        /// </summary>
        protected WikiItemType wikiItemType;
        [SerializeField]
        protected UISprite icon;
        [SerializeField]
        protected UILabel indexText;
        private Color selectedColor;
        private Color unSelectedColor;
        protected float deltaTimeEffectSelectButton = 0.2f;

        public virtual void Awake()
        {
        }

        public override void OnClick()
        {
            base.OnClick();
            // The toggle group is updated before the content panel is filled.
            GetComponent<ToggleMemberController>().Selected();
            ShowContent();
        }

        protected virtual void ShowContent()
        {
            // Sends type, id, index and size percent to the shared content panel.
            WikiPopupManager.Instance.wikiItemContentController.Init(wikiItemType, itemId, index, imageSizePercent);
        }

        protected virtual void SetImageSize()
        {
        }

        /// <summary>
        /// khoi tao item
        /// </summary>
        public virtual void Init(int index)
        {
            this.index = index;
            // SetItemId must come first, because the size and sprite hooks in subclasses read
            // itemId.
            SetItemId();
            SetImageSize();
            SetSprite();
            // The visible number starts at 1, so index 0 shows "1".
            indexText.text = (index + 1).ToString();
            SetGameObjectName();
        }

        public void DefaultSelected()
        {
            ShowContent();
            GetComponent<ToggleMemberController>().Selected();
        }

        public void Selected()
        {
            icon.color = selectedColor;
            indexText.color = selectedColor;
            // Lets the subclass record this index as the scroll view's current selection.
            SetItemSelectedId();
        }

        public void UnSelected()
        {
            icon.color = unSelectedColor;
            indexText.color = unSelectedColor;
        }

        protected virtual void SetItemId()
        {
        }

        protected virtual void SetSprite()
        {
        }

        protected virtual void SetItemSelectedId()
        {
        }

        protected virtual void SetGameObjectName()
        {
        }
    }
}
