/*
 * Shows a popup for a mission that is locked by stars. Init opens the popup and loads the required
 * star count, the player's current stars and the number of missions in the area. It then writes a
 * message and a price for unlocking the area. The unlock button hands the stored map id to
 * PlatformEvent.BuyArea.
 */
namespace WorldMap
{
    using UnityEngine;

    public class StarNoticePopupController : NGUIPopupController
    {
        /// <summary>
        /// Price of one mission; the unlock price scales with the number of missions in the area.
        /// </summary>
        private const float unlockMissionPriceValue = 1f;
        [SerializeField]
        private UILabel content;

        [SerializeField]
        private UILabel unlockMissionPrice;
        private int requireStarNumber;
        private int currentStarNumber;

        private int missionId;
        private int numberOfMissonInArea;

        public void Init(int mapId)
        {
            // The popup is opened before its labels are filled.
            this.Open();
            // The map id is kept so the unlock button can buy the same area later.
            missionId = mapId;
            requireStarNumber = Parameter.WorldMapParameter.Instance.GetStarCountRequirement(mapId);
            currentStarNumber = Middle.MiddleDelivery.Instance.GetStarCount();
            numberOfMissonInArea = Parameter.WorldMapParameter.Instance.GetMissionCountInAreas(mapId);
            ShowContent();
            ShowButton();
        }

        public override void Open()
        {
            base.Open();
            this.BasicOpen();
        }

        public override void Close()
        {
            base.Close();
            this.BasicClose();
        }

        public void OnClickUnlockThisMission()
        {
            Singleton<PlatformEvent>.Instance.BuyArea(missionId);
        }

        private void ShowContent()
        {
            // The bracketed hex codes are NGUI colour tags: required stars in red and current
            // stars in yellow, with [-] closing each colour.
            string message = "You need [FF0000]" + requireStarNumber + "[-] stars to unlock this mission.";
            message += "\n\nCurrent: [FFFF00FF]" + currentStarNumber + "[-]";
            content.text = message;
        }

        private void ShowButton()
        {
            // Gives a .99 price, so an area with 3 missions costs 1 × 3 − 0.01 = 2.99 and shows
            // "$2.99".
            float moneyNeed = unlockMissionPriceValue * numberOfMissonInArea - 0.01f;
            unlockMissionPrice.text = "$" + moneyNeed.ToString("0.00");
        }
    }
}
