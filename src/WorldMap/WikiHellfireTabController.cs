/*
 * Tab whose click adds nothing to WikiTabController's behaviour.
 */
namespace WorldMap
{
    using UnityEngine;
    public class WikiHellfireTabController : WikiTabController
    {
        public override void OnClick()
        {
            base.OnClick();
        }
    }
}
