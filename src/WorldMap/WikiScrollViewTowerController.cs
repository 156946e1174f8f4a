/*
 * Sets the tower list length to the tower count from TowerParameter.
 */
using UnityEngine;
namespace WorldMap
{
    public class WikiScrollViewTowerController : WikiScrollView
    {
        protected override int GetItemsCount()
        {
            return Parameter.TowerParameter.Instance.GetNumberOfTower();
        }
    }
}
