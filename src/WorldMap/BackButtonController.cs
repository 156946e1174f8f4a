/*
 * Back button on the world map. It opens the quit-game popup, plays the back sound and reports a
 * button-click analytics event.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class BackButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<UIRootController>.Instance.quitGamePopupController.Open();
            UISoundManager.Instance.PlayBack();
            Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_WMAP_BUTTON;
            Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CLICK_BUTTON;
            Singleton<PlatformEvent>.Instance.analyticLabelName = KeyAnalytics.LABE_BACK_BUTTON;
            // The event is invoked without arguments, so the category, action and label fields
            // above must be set first.
            Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
        }
    }
}
