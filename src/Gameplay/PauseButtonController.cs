/*
 * Pause button: stops battle time through GameplayManager.Pause, opens the settings popup and
 * reports the pause with the current wave.
 */
namespace Gameplay
{
    public class PauseButtonController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();
            GameplayManager.Current.Pause();
            CanvasController.Current.settingPopupController.Open();
            GameplayManager.SendEvent(KeyAnalytics.ACTI_PAUSE_GAME, "Wave " + GameData.Instance.CurrentWave);
        }
    }
}
