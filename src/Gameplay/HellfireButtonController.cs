/*
 * Button that forwards clicks to the hellfire action on UpgradeTowerPopupController.Current, but
 * only while enabled. The popup's per-frame update calls UpdateStatusButton, which sets the flag
 * and fades the label and image between full and 40% opacity.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class HellfireButtonController : ButtonController
    {

        [SerializeField] Text buttonLabel;
        bool canHellfire = false;
        Image buttonImage;
        void Awake()
        {
            // Cached once here; CanHellfire and CannotHellfire use it and need it set before the
            // first status update.
            buttonImage = GetComponent<Image>();
        }
        public override void OnClick()
        {
            base.OnClick();
            // base.OnClick runs even while disabled; only the hellfire call is gated.
            if (canHellfire)
                UpgradeTowerPopupController.Current.OnHellfire();
        }

        public void UpdateStatusButton(bool enable)
        {
            if (enable)
                CanHellfire();
            else
                CannotHellfire();
        }

        void CanHellfire()
        {
            canHellfire = true;
            // Only alpha changes; red, green and blue are taken from the current colour, so tints
            // set elsewhere are kept.
            buttonLabel.color = new Color(buttonLabel.color.r, buttonLabel.color.g, buttonLabel.color.b, 1);
            buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 1);
        }

        void CannotHellfire()
        {
            canHellfire = false;
            buttonLabel.color = new Color(buttonLabel.color.r, buttonLabel.color.g, buttonLabel.color.b, 0.4f);
            buttonImage.color = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 0.4f);
        }
    }
}
