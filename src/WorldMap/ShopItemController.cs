/*
 * Drives a single shop slot. Init records the slot's position, type, item id and sprite key, then
 * sets the picture, the owned/price state, the name and a layout chosen by type. Purchase state
 * comes from config flags for one-off purchases and from unlock status for weapons and towers.
 * Reload repeats only the purchase check and its display. A click casts the slot position to the
 * Item enum and raises the matching PlatformEvent.
 */
using UnityEngine;
namespace WorldMap
{
    public class ShopItemController : MonoBehaviour
    {
        /// <summary>
        /// Slot position as assigned by the grid, not a product id; OnClickBuyButton reads it as an
        /// Item value.
        /// </summary>
        public int id;
        /// <summary>
        /// Weapon or tower id used for unlock checks and tower stat lookups.
        /// </summary>
        public int itemId;

        [SerializeField]
        private UILabel itemName;
        [SerializeField]
        private UILabel itemDescription;
        [SerializeField]
        private UILabel itemPrice;
        [SerializeField]
        private UISprite itemImage;
        [SerializeField]
        private UIButton button;
        [SerializeField]
        private UISprite progressBar0;
        [SerializeField]
        private UISprite pregressBar1;
        [SerializeField]
        private UISprite progressBar2;

        [SerializeField]
        private UISprite progressPercent0;
        [SerializeField]
        private UISprite progressPercent1;
        [SerializeField]
        private UISprite progressPercent2;
        [SerializeField]
        private GameObject priceButton;

        private bool isPurchased;
        private int progress0;
        private int progress1;
        private int progress2;
        private float _price;
        private ShopItemType shopItemType;
        /// <summary>
        /// The sprite name doubles as the key for ShopParameter lookups of name and price.
        /// </summary>
        private string itemKey;

        public void Init(int id, ShopItemType shopItemType, int itemId, string spriteName)
        {
            this.id = id;
            this.shopItemType = shopItemType;
            this.itemId = itemId;
            this.itemKey = spriteName;
            // Must be computed before SetFolowPurchase, which reads it to pick between "Owned" and
            // a price.
            isPurchased = CheckPurchased(itemId, shopItemType);
            SetImageSprite(spriteName);
            SetFolowPurchase();
            SetItemName();
            SetDescription();
            SetConttent(shopItemType);

        }

        public void OnClickBuyButton()
        {
            UISoundManager.Instance.PlayBuy();
            // Relies on slot order matching the enum: id 0 is restore, 3 is weapon_1 and 4 is
            // tower_8. An id of 10 or more matches no case, so the click only plays the sound.
            Item itemId = (Item)id;
            switch (itemId)
            {
                case Item.restore:
                    Singleton<PlatformEvent>.Instance.restoreInAppPurchase.Invoke();
                    break;
                case Item.remove_ads:
                    Singleton<PlatformEvent>.Instance.buyRemoveAds.Invoke();
                    break;
                case Item.buy_all:
                    Singleton<PlatformEvent>.Instance.buyAll.Invoke();
                    break;
                case Item.weapon_1:
                    Singleton<PlatformEvent>.Instance.buyWeaponGravityField.Invoke();
                    break;
                case Item.tower_8:
                    Singleton<PlatformEvent>.Instance.buyTower8.Invoke();
                    break;
                case Item.tower_9:
                    Singleton<PlatformEvent>.Instance.buyTower9.Invoke();
                    break;
                case Item.tower_10:
                    Singleton<PlatformEvent>.Instance.buyTower10.Invoke();
                    break;
                case Item.tower_11:
                    Singleton<PlatformEvent>.Instance.buyTower11.Invoke();
                    break;
                case Item.tower_12:
                    Singleton<PlatformEvent>.Instance.buyTower12.Invoke();
                    break;
                case Item.tower_13:
                    Singleton<PlatformEvent>.Instance.buyTower13.Invoke();
                    break;
            }
        }

        /// <summary>
        /// Recomputes ownership and the button/price state only.
        /// </summary>
        internal void Reload()
        {
            isPurchased = CheckPurchased(itemId, shopItemType);
            SetFolowPurchase();
        }

        private void SetConttent(ShopItemType shopItemType)
        {
            // A type missing from this switch leaves the bars and price button as they are in the
            // prefab.
            switch (shopItemType)
            {
                case ShopItemType.Restore:
                    SetRestoreContent();
                    break;
                case ShopItemType.RemoveAd:
                    SetRemoveAdContent();
                    break;
                case ShopItemType.BuyAll:
                    SetBuyAllContent();
                    break;
                case ShopItemType.Weapon:
                    SetWeaponContent();
                    break;
                case ShopItemType.Tower:
                    SetTowerItemConttent();
                    break;
            }
        }

        private void SetRestoreContent()
        {
            // Restore shows neither stat bars nor a price button.
            SetProgressBarActive(false);
            priceButton.SetActive(false);
        }



        private void SetWeaponContent()
        {
            SetProgressBarActive(false);
            priceButton.SetActive(true);
        }

        private void SetRemoveAdContent()
        {
            SetProgressBarActive(false);
            priceButton.SetActive(true);
        }

        private void SetBuyAllContent()
        {
            SetProgressBarActive(false);
            priceButton.SetActive(true);
        }

        private void SetUpdate1ItemsContent()
        {
            SetProgressBarActive(false);
            priceButton.SetActive(true);
        }

        private void SetTowerItemConttent()
        {
            // Towers are the only type here that shows the three stat bars, filled from tower
            // parameters.
            SetProgressBarActive(true);
            priceButton.SetActive(true);
            SetProgress();
        }

        private void SetItemName()
        {
            // Looks the display name up by the sprite key, not by item id.
            itemName.text = Parameter.ShopParameter.Instance.GetShopItem((itemKey)).name;
        }

        private void SetDescription()
        {

        }

        private void SetProgress()
        {
            // Damage, range and reload come back as whole percentages.
            progress0 = Parameter.TowerParameter.Instance.GetDamagePecent(itemId);
            progress1 = Parameter.TowerParameter.Instance.GetRangePecent(itemId);
            progress2 = Parameter.TowerParameter.Instance.GetReloadPecent(itemId);

            // Converts a percentage to a fill fraction, so 75 fills three quarters of the bar.
            progressPercent0.fillAmount = progress0 / 100f;
            progressPercent1.fillAmount = progress1 / 100f;
            progressPercent2.fillAmount = progress2 / 100f;
        }

        private void SetImageSprite(string sprite)
        {
            itemImage.spriteName = sprite;
            SetNativeSizeUIPrite(itemImage);
        }

        private void SetPrice()
        {
            // Prices are stored in hundredths, so 199 becomes 1.99 and shows "$1.99". Default
            // float formatting drops trailing zeros, so 100 shows "$1".
            _price = Parameter.ShopParameter.Instance.GetShopItem((itemKey)).price;
            _price = _price / 100;
            itemPrice.text = "$" + _price.ToString();
        }

        private void SetFolowPurchase()
        {
            // When owned, the price label shows "Owned" and clicks are turned off on both the
            // serialized button and the UIButton on this object.
            if (isPurchased)
            {
                itemPrice.text = "Owned";
                button.enabled = false;
                GetComponent<UIButton>().enabled = false;
            }
            else
            {
                button.enabled = true;
                GetComponent<UIButton>().enabled = true;
                // The price is written only for items not yet owned.
                SetPrice();
            }
        }

        /// <summary>
        /// One-off purchases read global config flags and ignore itemId, while weapons and towers
        /// check unlock status by itemId. Any other type counts as not purchased.
        /// </summary>
        private bool CheckPurchased(int itemId, ShopItemType shopItemType)
        {
            bool isPurchased = false;
            switch (shopItemType)
            {
                case ShopItemType.RemoveAd:
                    isPurchased = Middle.Config.Instance.BlockAds;
                    break;
                case ShopItemType.Restore:
                    isPurchased = Middle.Config.Instance.Restore;

                    break;
                case ShopItemType.BuyAll:
                    isPurchased = Middle.Config.Instance.BuyAll;
                    break;
                case ShopItemType.Weapon:
                    isPurchased = Middle.MiddleDelivery.Instance.GetUnlockWeaponStatus(itemId);
                    break;
                case ShopItemType.Tower:
                    isPurchased = Middle.MiddleDelivery.Instance.GetUnlockTowerStatus(itemId);
                    break;
            }
            return isPurchased;
        }

        /// <summary>
        /// Sizes the sprite to its pixel width and height in the atlas, so images of different
        /// sizes keep their proportions.
        /// </summary>
        void SetNativeSizeUIPrite(UISprite sprite)
        {
            UIAtlas atlas = sprite.atlas;
            int x = atlas.GetSprite(sprite.spriteName).width;
            int y = atlas.GetSprite(sprite.spriteName).height;
            sprite.SetDimensions(x, y);
        }

        private void SetProgressBarActive(bool active)
        {
            progressBar0.gameObject.SetActive(active);
            pregressBar1.gameObject.SetActive(active);
            progressBar2.gameObject.SetActive(active);
        }

        /// <summary>
        /// Declaration order is the mapping from slot position to purchase, so it has to follow the
        /// grid's array order.
        /// </summary>
        private enum Item
        {
            restore,
            remove_ads,
            buy_all,
            weapon_1,
            tower_8,
            tower_9,
            tower_10,
            tower_11,
            tower_12,
            tower_13
        }
    }

}
