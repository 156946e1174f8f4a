/*
 * Popup for a selected tower. Init fills the fixed labels from the tower's parameters and opens
 * it. While it is open, Update refreshes damage, hellfire and upgrade state every frame. The
 * Upgrade, Sell and Hellfire actions each unselect the tower, act on it and close. The static
 * Current points at the last instance woken, and the button controllers reach the popup through
 * it. Closing also closes the linked information popup and deactivates the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class UpgradeTowerPopupController : PopupController
    {
        /// <summary>
        /// Mirrors the open state; Open and Close use it as the GameObject's active flag.
        /// </summary>
        public bool Active { get; set; }
        [SerializeField]
        Text towerName, towerDamage, towerRange, towerReload, upgradeText, sellText, decreptionText, towerLevel, hellfireReload, lableDamage, lableRange
            ,lableReloadHellfire;

        [SerializeField] TowerInformationPopupController towerInformationPopupController;
        

        [SerializeField] HellfireButtonController hellfireButtonController;
        [SerializeField] UpgradeButtonController upgradeButtonController;
        Parameter.Tower towerParameter;
        int priceNextLevel = 0;
        CanUpgradeStatus canUpgrade;
        float reload;
        DamageViewType damageViewType;
        TowerController towerController;
        bool canHellfire = true;
        /// <summary>
        /// Tower levels are zero-based, so level 4 shows as 5/5 and counts as the maximum.
        /// </summary>
        int totalLevel = 5;
        public static UpgradeTowerPopupController Current { get; set; }

        void Awake()
        {
            // The last instance to wake wins; the button controllers call into it through Current.
            Current = this;
        }
        public void Init(TowerController towerController)
        {
            this.towerController = towerController;
            this.Open();
            towerParameter = towerController.GetTowerParameter();
            towerName.text = towerParameter.name;
            damageViewType = towerController.damageViewType;
            // The parameter is divided by 1000 to give seconds, e.g. 1500 becomes 1.5 and shows as
            // "1.5 s"; UpdateDamage also uses this value.
            reload = (float)towerParameter.reload / 1000;
            towerRange.text = towerParameter.attackRangeMax.ToString();
            towerReload.text = reload.ToString() + " s";
            sellText.text = "Sell " + towerParameter.value;
            // Shows the one-based level over totalLevel, e.g. level 2 as "3/5".
            towerLevel.text = (towerController.tower.level + 1).ToString() + "/" + totalLevel;
            decreptionText.text = towerParameter.description;
            priceNextLevel = towerController.priceNextLevel;
            upgradeButtonController.Init(priceNextLevel);
        }

        public override void Update()
        {
            base.Update();

            // base.Update still runs while closed; only the tower refresh is skipped.
            if (!isOpen)
                return;

            if (towerController != null)
            {
                UpdateHellFire();
                UpdateDamage();
                canUpgrade = towerController.GetUpgradeEnable();
                upgradeButtonController.UpdateStatusButton(canUpgrade);

                // A result of -1 is shown as "---" instead of a time.
                if (towerController.GetHellfireReload() == -1)
                {
                    hellfireReload.text = "---";
                }
                else
                {
                    hellfireReload.text = towerController.GetHellfireReload() + "s";
                }
                // Comes after the normal status update, so at the top level MaxUpgrade replaces
                // whatever GetUpgradeEnable returned for the button.
                if (towerController.tower.level + 1 == totalLevel)
                {
                    upgradeButtonController.UpdateStatusButton(CanUpgradeStatus.MaxUpgrade);
                }
            }

        }

        void UpdateHellFire()
        {
            canHellfire = towerController.GetHellFireEnable();
            hellfireButtonController.UpdateStatusButton(canHellfire);
        }

        void UpdateDamage()
        {
            int damage = towerController.GetFinalDamage();
            switch (damageViewType)
            {
                // The per-second view divides by reload in seconds and rounds, e.g. 30 damage with
                // a 1.5 s reload shows 20.
                case DamageViewType.DmgPerSecend: damage = Mathf.RoundToInt(damage / reload); break;
                // The per-shot view multiplies by bullets fired per turn, e.g. 10 damage times 3
                // bullets shows 30; other view types show the raw damage.
                case DamageViewType.DmgOneShoot: damage = damage * towerController.GetComponent<TowerAttackController>().numberBulletInOneTurn; break;
            }
            towerDamage.text = damage.ToString();
        }

        
        public void OnUpgrade()
        {
            // Upgrading is ignored at the top level, whatever the cached status says.
            if (towerController.tower.level + 1 == totalLevel)
                return;
            // canUpgrade holds the value cached by the last Update, not a fresh query.
            if (canUpgrade == CanUpgradeStatus.CanUpgrade)
            {
                towerController.UnChooseTower();

                towerController.Upgrade();
                this.Close();
            }
        }
        public void OnSell()
        {
            towerController.UnChooseTower();

            towerController.Sell();
            // Moves the shared range indicator away only if it is still tracking this tower.
            GameplayManager.Current.towerRange.GetComponent<TowerRangeController>().HideRange(towerController.gameObject);

            Close();
        }
        public void OnHellfire()
        {
            towerController.UnChooseTower();

            towerController.HellFire();

            Close();
        }

        protected override void OnClickOutside()
        {
            base.OnClickOutside();
            // A click outside also unselects the tower and plays the close sound.
            towerController.UnChooseTower();
            this.Close();
            UISoundManager.Instance.PlayClose();
        }

        public override void Close()
        {
            base.Close();

            Active = false;
            // The information popup is closed together with this one, so it does not stay open on
            // its own.
            towerInformationPopupController.Close();
            this.gameObject.SetActive(Active);
        }

        public override void Open()
        {
            base.Open();

            this.Active = true;
            this.gameObject.SetActive(Active);
        }

        public void OnClickInforButton()
        {
            ToggleInforPupop();
        }

        void ToggleInforPupop()
        {
            towerInformationPopupController.Toggle();
        }
    }
}
