using UnityEngine;

namespace WorldMap
{
    /// <summary>
    /// One special weapon to choose; id is the weapon id. The choice is saved and restored next
    /// time.
    /// </summary>
    public class SelectWeaponButtonController : ButtonController
    {
        private const string KEY_AUTO_SELECT_WEAPON = "KEY_AUTO_SELECT_WEAPON";

        public int id;

        [SerializeField]
        private GameObject lockIcon;

        private bool locked;

        private void Start()
        {
            Reload();
            if (PlayerPrefs.GetInt(KEY_AUTO_SELECT_WEAPON, -1) == id && !locked)
            {
                OnClick();
            }
        }

        public void Reload()
        {
            // The test flag overrides the real unlock state.
            locked = !Middle.MiddleDelivery.Instance.GetUnlockWeaponStatus(id) && !Singleton<TestConfig>.Instance.UnlockAllWeapons;
            lockIcon.SetActive(locked);
        }

        public override void OnClick()
        {
            base.OnClick();

            // Clicking a locked weapon offers to open the shop.
            if (locked)
            {
                SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.Open();
                return;
            }

            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.Show(id);
            Gameplay.GameData.Instance.WeaponId = id;
            PlayerPrefs.SetInt(KEY_AUTO_SELECT_WEAPON, id);
        }
    }
}
