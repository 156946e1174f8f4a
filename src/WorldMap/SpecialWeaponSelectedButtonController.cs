/*
 * Records that a weapon was chosen and shows its icon; no code in this class clears the flag after
 * Show.
 */
using UnityEngine;

namespace WorldMap
{
    /// <summary>
    /// Shows the special weapon chosen for the battle.
    /// </summary>
    public class SpecialWeaponSelectedButtonController : MonoBehaviour
    {
        [SerializeField]
        private UISprite icon;

        private bool isSelected;

        public bool GetSelectedStatus()
        {
            return isSelected;
        }

        public void Show(int weaponId)
        {
            isSelected = true;
            icon.gameObject.SetActive(true);
            // Example: weapon 2 shows the sprite weapon_icon_2.
            icon.spriteName = "weapon_icon_" + weaponId;
        }
    }
}
