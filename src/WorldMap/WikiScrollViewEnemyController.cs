/*
 * Sets the enemy list length to the enemy count from EnemyParameter.
 */
namespace WorldMap
{
    using UnityEngine;
    public class WikiScrollViewEnemyController : WikiScrollView
    {
        protected override int GetItemsCount()
        {
            return Parameter.EnemyParameter.Instance.GetNumberOfEnemy();
        }
    }
}
