using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The enemy table (enemies.csv: id, health, value, speed, isBoss, isAir, size percent, name,
    /// description), one row per enemy id in order.
    /// </summary>
    public class EnemyParameter
    {
        static EnemyParameter instance;
        List<string[]> rows;

        public static EnemyParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new EnemyParameter();

                return instance;
            }
        }

        EnemyParameter()
        {
            rows = Csv.Read("enemies");
        }

        public int GetNumberOfEnemy()
        {
            return rows.Count;
        }

        /// <summary>
        /// level is the battle difficulty 0..2; health grows by half the base per level (x1, x1.5,
        /// x2).
        /// </summary>
        public Enemy GetEnemyParameter(int id, int level)
        {
            Enemy enemy = new Enemy();
            enemy.id = id;
            enemy.health = int.Parse(rows[id][1]) * (2 + level) / 2;
            enemy.value = int.Parse(rows[id][2]);
            enemy.speed = Csv.Float(rows[id][3]);
            enemy.isBoss = GetIsBoss(id);
            enemy.isAir = rows[id][5] == "1";
            return enemy;
        }

        public bool GetIsBoss(int id)
        {
            return rows[id][4] == "1";
        }

        /// <summary>
        /// Picture scale for the wiki, 100 = normal size.
        /// </summary>
        public int GetSizePercent(int id)
        {
            return int.Parse(rows[id][6]);
        }

        public string GetEnemyName(int id)
        {
            return rows[id][7];
        }

        public string GetEnemyDescription(int id)
        {
            return rows[id][8];
        }

        /// <summary>
        /// Health as a percentage of the toughest enemy of the same kind (boss or not).
        /// </summary>
        public int GetHealthPercent(int id)
        {
            int max = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                if (GetIsBoss(i) == GetIsBoss(id))
                    max = System.Math.Max(max, int.Parse(rows[i][1]));
            }

            return int.Parse(rows[id][1]) * 100 / max;
        }

        /// <summary>
        /// Speed as a percentage of the fastest enemy's.
        /// </summary>
        public int GetSpeedPercent(int id)
        {
            float max = 0;
            for (int i = 0; i < rows.Count; i++)
                max = System.Math.Max(max, Csv.Float(rows[i][3]));

            return (int)(Csv.Float(rows[id][3]) * 100 / max);
        }
    }
}
