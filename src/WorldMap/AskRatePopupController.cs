/*
 * Popup that asks the player to rate the game. Rate and No both set Middle.Config.Instance.Rate to
 * true before closing, and Rate also opens the store page. Remind Later only closes and leaves the
 * flag unchanged. Each button plays a click sound.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class AskRatePopupController : NGUIPopupController
    {
        public override void Close()
        {
            base.Close();
            gameObject.SetActive(false);
        }

        public override void Open()
        {
            base.Open();
            gameObject.SetActive(true);
        }

        /// <summary>
        /// A click on the popup itself runs the base click handling and then closes the popup as
        /// well.
        /// </summary>
        public override void OnClick()
        {
            base.OnClick();
            Close();
        }

        public void OnClickRateButton()
        {
            Middle.Config.Instance.Rate = true;
            UISoundManager.Instance.PlayClick();
            Application.OpenURL("market://details?id=com.example.towerdefense");
            Close();
        }

        public void OnClickRemindLateButton()
        {
            UISoundManager.Instance.PlayClick();
            Close();
        }

        public void OnClickNoButton()
        {
            Middle.Config.Instance.Rate = true;
            UISoundManager.Instance.PlayClick();
            Close();
        }
    }
}
