/*
 * Tab for enemies in the wiki. Selecting it shows the enemy scroll view and sets the content panel
 * to the enemy layout. Deselecting it hides that scroll view.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiEnenmyTabController : WikiTabController
    {
        public override void OnClick()
        {
            base.OnClick();
        }
        public override void Selected()
        {
            base.Selected();
            // Enabling builds the enemy buttons on first use and schedules the default selection.
            WikiPopupManager.Instance.wikiScrollViewEnemyController.Enable();
            // Sets the two stat bars (Health, Speed) and shows the image group.
            WikiPopupManager.Instance.wikiItemContentController.ShowForEnemy();
        }
        public override void UnSelected()
        {
            base.UnSelected();
            WikiPopupManager.Instance.wikiScrollViewEnemyController.Disable();
        }
    }
}
