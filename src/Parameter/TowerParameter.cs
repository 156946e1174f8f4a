/*
 * Loads every tower row once, on first use of Instance, into a flat list, then finds a tower by
 * its position rather than by its id and level columns: the row index is id times LevelCount plus
 * level. The count and percentage helpers read only level 0 of each tower and compare it with
 * level 0 of all towers. Lookups are right only while the file has exactly LevelCount rows per
 * tower, in id then level order.
 */
using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The tower table (towers.csv), one row per tower and level, ordered by id then level.
    /// </summary>
    public class TowerParameter
    {
        /// <summary>
        /// Every index below depends on each tower having exactly five level rows.
        /// </summary>
        const int LevelCount = 5;
        static TowerParameter instance;
        List<Tower> towers = new List<Tower>();

        public static TowerParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new TowerParameter();

                return instance;
            }
        }

        TowerParameter()
        {
            foreach (string[] c in Csv.Read("towers"))
            {
                Tower t = new Tower();
                // Kept on the object only; lookups use the row's position, not these two columns.
                t.id = int.Parse(c[0]);
                t.level = int.Parse(c[1]);
                t.price = int.Parse(c[2]);
                t.value = int.Parse(c[3]);
                t.damage = int.Parse(c[4]);
                t.damageHellFire = int.Parse(c[5]);
                t.damageBonusPercent = int.Parse(c[6]);
                t.damageBonusPercentHellfire = int.Parse(c[7]);
                t.reload = int.Parse(c[8]);
                t.reloadHellFire = int.Parse(c[9]);
                t.slowPercent = int.Parse(c[10]);
                t.attackRangeMax = int.Parse(c[11]);
                t.maxInteraction = int.Parse(c[12]);
                t.attackRangeMin = Csv.Float(c[13]);
                t.bulletSpeed = Csv.Float(c[14]);
                t.bulletAoe = Csv.Float(c[15]);
                t.size = Csv.Float(c[16]);
                t.angularVelocity = Csv.Float(c[17]);
                t.timeBuild = Csv.Float(c[18]);
                t.hellFireTime = Csv.Float(c[19]);
                t.hellFireCoolDown = Csv.Float(c[20]);
                // True only for the exact text 1; 0, empty or any other text gives false.
                t.isAirAttack = c[21] == "1";
                t.isRoundAttack = c[22] == "1";
                t.name = c[23];
                t.description = c[24];
                towers.Add(t);
            }
        }

        public int GetNumberOfTower()
        {
            // Integer division drops a partial trailing group: 15 rows give 3 towers, 17 rows also
            // give 3.
            return towers.Count / LevelCount;
        }

        public int GetNumberOfLevel()
        {
            return LevelCount;
        }

        public Tower GetTowerParameter(int id, int level)
        {
            // Example: id 2, level 3 reads row 2*5+3 = 13. An index outside the list throws
            // ArgumentOutOfRangeException.
            return towers[id * LevelCount + level];
        }

        /// <summary>
        /// -1 past the top level, which callers read as "no upgrade".
        /// </summary>
        public int GetPrice(int id, int level)
        {
            // Levels run 0 to 4, so asking for level 5, the upgrade of the top level, returns -1
            // before the list is read.
            if (level >= LevelCount)
                return -1;

            return GetTowerParameter(id, level).price;
        }

        public bool GetIsAirAttack(int id)
        {
            return GetTowerParameter(id, 0).isAirAttack;
        }

        /// <summary>
        /// Level-0 damage as a percentage of the strongest level-0 tower's.
        /// </summary>
        public int GetDamagePecent(int id)
        {
            int max = 0;
            for (int i = 0; i < GetNumberOfTower(); i++)
                max = System.Math.Max(max, GetTowerParameter(i, 0).damage);

            // Example: damage 30 against a maximum of 120 gives 3000/120 = 25; the division
            // truncates.
            return GetTowerParameter(id, 0).damage * 100 / max;
        }

        public int GetRangePecent(int id)
        {
            int max = 0;
            for (int i = 0; i < GetNumberOfTower(); i++)
                max = System.Math.Max(max, GetTowerParameter(i, 0).attackRangeMax);

            // Same scheme as the damage percentage, applied to attackRangeMax.
            return GetTowerParameter(id, 0).attackRangeMax * 100 / max;
        }

        /// <summary>
        /// The shortest level-0 reload as a percentage of this tower's, so faster is higher.
        /// </summary>
        public int GetReloadPecent(int id)
        {
            int min = int.MaxValue;
            for (int i = 0; i < GetNumberOfTower(); i++)
                min = System.Math.Min(min, GetTowerParameter(i, 0).reload);

            // Example: a shortest reload of 500 and this tower's 2000 give 50000/2000 = 25; the
            // fastest tower scores 100.
            return min * 100 / GetTowerParameter(id, 0).reload;
        }

        public string GetTowerName(int id)
        {
            return GetTowerParameter(id, 0).name;
        }

        public string GetTowerDescription(int id)
        {
            return GetTowerParameter(id, 0).description;
        }
    }
}
