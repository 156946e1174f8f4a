/*
 * After the base click handling, raises PlatformEvent's openLeaderboard event.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap

{
    public class ButtonLeaderBoardController : ButtonController
    {
        public override void OnClick()
        {
            base.OnClick();

            Singleton<PlatformEvent>.Instance.openLeaderboard.Invoke();
        }
    }
}
