using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// Upgrade button of the tower popup: shows the next level's price, dimmed without the money,
    /// "MAX" at the top level.
    /// </summary>
    public class UpgradeButtonController : ButtonController
    {
        [SerializeField] Text priceText;
        int price;

        public void Init(int price)
        {
            this.price = price;
            priceText.text = price.ToString();
        }

        public void UpdateStatusButton(CanUpgradeStatus status)
        {
            priceText.text = status == CanUpgradeStatus.MaxUpgrade ? "MAX" : price.ToString();
            Color color = priceText.color;
            priceText.color = new Color(color.r, color.g, color.b, status == CanUpgradeStatus.CanUpgrade ? 1 : 0.4f);
        }

        public override void OnClick()
        {
            base.OnClick();
            UpgradeTowerPopupController.Current.OnUpgrade();
            GameplayManager.SendEvent(KeyAnalytics.ACTI_UPGRADE_TOWER, "Price " + price);
        }
    }
}
