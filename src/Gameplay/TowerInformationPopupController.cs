/*
 * Popup whose Open and Close also show or hide its own GameObject after the base popup logic runs.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerInformationPopupController : PopupController
    {

        public override void Open()
        {
            base.Open();
            this.gameObject.SetActive(true);
        }

        public override void Close()
        {
            base.Close();
            this.gameObject.SetActive(false);
        }
    }
}
