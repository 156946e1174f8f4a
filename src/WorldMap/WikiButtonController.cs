/*
 * Button that, after the base click handling, opens the wiki popup held by the UI root singleton
 * and then plays the click sound.
 */
using Middle;

namespace WorldMap
{
    public class WikiButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            SingletonMonoBehaviour<UIRootController>.Instance.wikiPopupController.Open();
            UISoundManager.Instance.PlayClick();
        }
    }
}
