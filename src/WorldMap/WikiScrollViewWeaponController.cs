/*
 * Sets the weapon list length to the weapon count from WeaponParameter.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiScrollViewWeaponController : WikiScrollView
    {
        protected override int GetItemsCount()
        {
            return Parameter.WeaponParameter.Instance.GetNumberOfWeapon();
        }
    }
}
