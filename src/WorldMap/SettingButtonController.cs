/*
 * World-map button that opens the settings popup, plays the click sound, then fills
 * PlatformEvent's three analytics fields and invokes its event.
 */
namespace WorldMap
{
    public class SettingButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.Open();
            UISoundManager.Instance.PlayClick();
            // All three fields are set before Invoke, which passes no arguments.
            Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_WMAP_BUTTON;
            Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CLICK_BUTTON;
            Singleton<PlatformEvent>.Instance.analyticLabelName = KeyAnalytics.LABE_SETTING_BUTTON;
            Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
        }
    }
}
