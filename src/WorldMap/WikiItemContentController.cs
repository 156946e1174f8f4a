/*
 * Fills the wiki detail panel for one tower, enemy or weapon. Tab selection calls ShowForTower,
 * ShowForEnemy or ShowForWeapon, which set the type and show or hide the stat bars and the image.
 * A button click calls Init, which fills the title and description for any type. It fills stats
 * and the picture only for towers and enemies. Visibility is set only by the ShowFor methods,
 * never by Init.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiItemContentController : MonoBehaviour
    {
        private bool isPurchased;
        private int itemId;
        private int index;
        [SerializeField]
        private UILabel itemName;
        [SerializeField]
        private UILabel itemDescription;
        [SerializeField]
        private UISprite progressPercent0;
        [SerializeField]
        private UISprite progressPercent1;
        [SerializeField]
        private UISprite progressPercent2;
        [SerializeField]
        private UILabel progressName0;
        [SerializeField]
        private UILabel progressName1;
        [SerializeField]
        private UILabel progressName2;
        [SerializeField]
        private UISprite progressBar0;
        [SerializeField]
        private UISprite ProgressBar1;
        [SerializeField]
        private UISprite progressBar2;
        [SerializeField]
        private UISprite image;
        [SerializeField]
        private UISprite imageBg;
        [SerializeField]
        private GameObject imageGroup;
        private int progress0;
        private int progress1;
        private int progress2;
        private float _price;
        private string itemKey;
        private WikiItemType wikiItemType;
        /// <summary>
        /// Scale factor for the image background, set from a whole percentage in Init.
        /// </summary>
        private float sizeImage = 1f;
        public void Init(WikiItemType wikiItemType, int itemId, int index, int sizeImage)
        {
            this.wikiItemType = wikiItemType;
            this.itemId = itemId;
            this.index = index;
            // Converts a percentage to a scale, so 80 gives 0.8 and 100 keeps the natural size.
            this.sizeImage = sizeImage / 100f;

            SetTittle();
            SetMessage();
            // Weapons get only a title and a description; their bars and image are hidden by
            // ShowForWeapon.
            if (wikiItemType == WikiItemType.Tower || wikiItemType == WikiItemType.Eenemy)
            {
                SetProgress();
                SetImageSprite();
            }

        }

        public void ShowForTower()
        {
            wikiItemType = WikiItemType.Tower;
            ShowProgress();
            ShowImageSprite();
        }
        public void ShowForEnemy()
        {
            wikiItemType = WikiItemType.Eenemy;
            ShowProgress();
            ShowImageSprite();
        }
        public void ShowForWeapon()
        {
            wikiItemType = WikiItemType.Weapon;
            HideProgress();
            HideImageSprite();
        }

        private void HideImageSprite()
        {
            imageGroup.SetActive(false);
        }

        private void ShowImageSprite()
        {
            imageGroup.SetActive(true);
        }

        private void HideProgress()
        {
            progressBar0.gameObject.SetActive(false);
            ProgressBar1.gameObject.SetActive(false);
            progressBar2.gameObject.SetActive(false);
        }

        private void ShowProgress()
        {
            progressBar0.gameObject.SetActive(true);
            ProgressBar1.gameObject.SetActive(true);
            // Towers use three labelled bars. Enemies use two, with the third bar hidden, so its
            // fill and name are not shown.
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    progressBar2.gameObject.SetActive(true);
                    progressName0.text = "Damage";
                    progressName1.text = "Range";
                    progressName2.text = "Reload";
                    break;
                case WikiItemType.Eenemy:
                    progressBar2.gameObject.SetActive(false);
                    progressName0.text = "Health";
                    progressName1.text = "Speed";
                    break;
            }
        }

        private void SetTittle()
        {
            // Titles are numbered from 1, as on the list buttons, so index 2 gives "3. Name".
            string stt = (index + 1) + ". ";
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    itemName.text = stt + Parameter.TowerParameter.Instance.GetTowerName(itemId);
                    break;
                case WikiItemType.Eenemy:
                    itemName.text = stt + Parameter.EnemyParameter.Instance.GetEnemyName(itemId);
                    break;
                case WikiItemType.Weapon:
                    itemName.text = stt + Parameter.WeaponParameter.Instance.GetWeaponName(itemId);
                    break;
            }

        }

        private void SetMessage()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    itemDescription.text = Parameter.TowerParameter.Instance.GetTowerDescription(itemId);
                    break;
                case WikiItemType.Eenemy:
                    itemDescription.text = Parameter.EnemyParameter.Instance.GetEnemyDescription(itemId);
                    break;
                case WikiItemType.Weapon:
                    itemDescription.text = Parameter.WeaponParameter.Instance.GetWeaponDescription(itemId);
                    break;
            }
        }

        private void SetProgress()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    progress0 = Parameter.TowerParameter.Instance.GetDamagePecent(itemId);
                    progress1 = Parameter.TowerParameter.Instance.GetRangePecent(itemId);
                    progress2 = Parameter.TowerParameter.Instance.GetReloadPecent(itemId);

                    break;
                case WikiItemType.Eenemy:
                    // Enemies set only the first two values; the third bar is hidden for them by
                    // ShowProgress.
                    progress0 = Parameter.EnemyParameter.Instance.GetHealthPercent(itemId);
                    progress1 = Parameter.EnemyParameter.Instance.GetSpeedPercent(itemId);
                    break;
            }

            // Percentages become fill fractions, so 60 fills 0.6 of a bar.
            progressPercent0.fillAmount = progress0 / 100f;
            progressPercent1.fillAmount = progress1 / 100f;
            progressPercent2.fillAmount = progress2 / 100f;
        }

        /// <summary>
        /// Pictures are named "tower_" or "enemy_" plus the id, e.g. "tower_3". Native size is
        /// applied to the image, then the background is scaled.
        /// </summary>
        private void SetImageSprite()
        {
            switch (wikiItemType)
            {
                case WikiItemType.Tower:
                    image.spriteName = "tower_" + itemId;
                    break;
                case WikiItemType.Eenemy:
                    image.spriteName = "enemy_" + itemId;
                    break;
            }
            NGUITools.SetNativeSize(image);
            imageBg.transform.localScale = Vector3.one * sizeImage;
        }

        private bool CheckPurchased(int towerId, ShopItemType shopItemType)
        {
            bool isPurchased = false;

            if (shopItemType == ShopItemType.RemoveAd)
            {
                isPurchased = Middle.Config.Instance.BlockAds;
            }
            else
            {
                isPurchased = Middle.MiddleDelivery.Instance.GetUnlockTowerStatus(towerId);
            }

            return isPurchased;
        }
    }
}
