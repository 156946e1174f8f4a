/*
 * Handles one wiki button for an enemy or boss. Awake sets the enemy type. The overrides called
 * from Init turn the button index into an id, drawn from the enemy list and then the boss list,
 * and take the image size from enemy parameters. Selecting the button stores its index on the
 * enemy scroll view.
 */
using UnityEngine;
namespace WorldMap
{
    public class WikiEnemyButtonController : WikiItemButton
    {
        public override void Awake()
        {
            base.Awake();
            wikiItemType = WikiItemType.Eenemy;
        }
        protected override void SetItemId()
        {
            base.SetItemId();
            // Enemies come first and bosses after them in one index range. With 5 enemies, index 3
            // gives enemysId[3] and index 6 gives bossesId[1].
            int totalEnemy = WikiPopupManager.Instance.enemysId.Count;
            if (index < totalEnemy)
            {
                itemId = WikiPopupManager.Instance.enemysId[index];
            }
            else
            {
                itemId = WikiPopupManager.Instance.bossesId[index - totalEnemy];
            }
        }
        protected override void SetSprite()
        {
            base.SetSprite();

        }
        protected override void SetItemSelectedId()
        {
            base.SetItemSelectedId();
            // Storing the index lets the scroll view select this button again by default the next
            // time it opens.
            WikiPopupManager.Instance.wikiScrollViewEnemyController.itemSelectedId = index;
        }

        protected override void SetImageSize()
        {
            base.SetImageSize();
            // Runs after SetItemId in Init, so it reads the id that was just resolved.
            imageSizePercent = Parameter.EnemyParameter.Instance.GetSizePercent(itemId);
        }
    }
}
