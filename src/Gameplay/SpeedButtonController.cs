using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// Switches the game speed between x1 and x2 and shows the current one.
    /// </summary>
    public class SpeedButtonController : ButtonController
    {
        [SerializeField] Text speedText;

        public override void OnClick()
        {
            base.OnClick();
            // The settings popup covers the button while paused.
            if (GameData.Instance.IsPause)
            {
                return;
            }
            GameData.Instance.Speed = GameData.Instance.Speed == 1 ? 2 : 1;
            string label = GameData.Instance.Speed == 1 ? KeyAnalytics.LABE_SPEED_X1 : KeyAnalytics.LABE_SPEED_X2;
            speedText.text = label;
            GameplayManager.SendEvent(KeyAnalytics.ACTI_CHANGE_SPEED, label);
        }
    }
}
