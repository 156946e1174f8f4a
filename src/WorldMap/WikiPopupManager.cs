/*
 * Singleton that holds the wiki's tower, enemy and weapon scroll views and its item content panel,
 * which the tab controllers reach through the instance. On Start it splits enemy indices from the
 * enemy parameter table into boss and non-boss lists.
 */
using Middle;
using Parameter;
using System.Collections.Generic;

namespace WorldMap
{
    public class WikiPopupManager : SingletonMonoBehaviour<WikiPopupManager>
    {
        public WikiScrollViewTowerController wikiScrollViewTowerController;
        public WikiScrollViewEnemyController wikiScrollViewEnemyController;
        public WikiScrollViewWeaponController wikiScrollViewWeaponController;
        public WikiItemContentController wikiItemContentController;

        public List<int> enemysId = new List<int>();
        public List<int> bossesId = new List<int>();

        private void Start()
        {
            EnemyClassifying();
        }

        private void EnemyClassifying()
        {
            // Clearing first makes a repeated call rebuild the lists instead of appending
            // duplicates. Each index from 0 to count minus one lands in exactly one list; a count
            // of 0 leaves both lists empty.
            enemysId.Clear();
            bossesId.Clear();
            for (var i = 0; i < EnemyParameter.Instance.GetNumberOfEnemy(); i++)
            {
                if (EnemyParameter.Instance.GetIsBoss(i))
                {
                    bossesId.Add(i);
                }
                else
                {
                    enemysId.Add(i);
                }
            }
        }
    }
}
