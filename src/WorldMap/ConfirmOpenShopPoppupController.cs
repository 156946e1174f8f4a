/*
 * Confirmation popup that keeps its open state in isOpen alongside the GameObject's active flag.
 * Yes opens the shop through UIRootController's shopPopupController and then closes this popup. No
 * only closes it.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class ConfirmOpenShopPoppupController : MonoBehaviour, IPopup
    {
        public bool isOpen;

        /// <summary>
        /// Chooses Open or Close from isOpen alone, so isOpen must stay in step with the active
        /// state.
        /// </summary>
        public void Toggle()
        {
            if (isOpen)
            {
                Close();
            }
            else
            {
                Open();
            }
        }

        public void Close()
        {
            isOpen = false;
            gameObject.SetActive(false);
        }

        public void Open()
        {
            gameObject.SetActive(true);
            isOpen = true;
        }

        public void OnClickYesButton()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.shopPopupController.OpenFromMaplevelPopup();
            Close();
        }

        public void OnClickNoButton()
        {
            Close();
        }
    }
}
