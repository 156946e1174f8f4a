/*
 * Quit confirmation popup. Yes logs a message and calls Application.Quit. No, or a click on the
 * popup itself, closes it by deactivating the GameObject after the base close.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class PanelQuitGamePopupController : NGUIPopupController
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

        public void OnClickNoButton()
        {
            Close();
        }

        public override void OnClick()
        {
            base.OnClick();
            Close();
        }

        public void OnClickYesButton()
        {
            Debug.Log("Quit");
            Application.Quit();
        }
    }
}
