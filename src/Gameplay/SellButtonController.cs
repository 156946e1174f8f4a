/*
 * Button whose click runs the base behaviour, then sells the popup's selected tower.
 */
using UnityEngine;

namespace Gameplay
{
    public class SellButtonController : ButtonController
    {

        public override void OnClick()
        {
            base.OnClick();
            UpgradeTowerPopupController.Current.OnSell();
        }
    }
}
