/*
 * Loads the wave rows once, on first use of Instance, and groups them by map id, each map's list
 * keeping the rows in file order.
 */
using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The wave table (waves.csv: map, wave, no, time, id, gate), kept in file order, which is by
    /// map, then wave, then no.
    /// </summary>
    public class WaveParameter
    {
        static WaveParameter instance;
        Dictionary<int, List<EnemyWave>> waves = new Dictionary<int, List<EnemyWave>>();

        public static WaveParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new WaveParameter();

                return instance;
            }
        }

        WaveParameter()
        {
            foreach (string[] c in Csv.Read("waves"))
            {
                int mapId = int.Parse(c[0]);
                // The first row of a map creates its list; later rows of the same map append to
                // it.
                if (!waves.ContainsKey(mapId))
                    waves[mapId] = new List<EnemyWave>();

                EnemyWave enemyWave = new EnemyWave();
                enemyWave.wave = int.Parse(c[1]);
                enemyWave.no = int.Parse(c[2]);
                enemyWave.time = int.Parse(c[3]);
                enemyWave.id = int.Parse(c[4]);
                enemyWave.gate = int.Parse(c[5]);
                waves[mapId].Add(enemyWave);
            }
        }

        public List<EnemyWave> GetListEnemyWave(int mapId)
        {
            // Returns the stored list itself, so a caller that changes it changes what later calls
            // see; an unknown map id throws KeyNotFoundException.
            return waves[mapId];
        }
    }
}
