/*
 * After the base click handling, raises PlatformEvent's openAchievement event.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap

{
    public class ButtonAchievementController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();

            Singleton<PlatformEvent>.Instance.openAchievement.Invoke();
        }
    }
}
