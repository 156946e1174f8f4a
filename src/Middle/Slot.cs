/*
 * Save data for one slot: tower and weapon unlock lists, map statuses, maps bought with money and
 * star counters.
 */
using System.Collections.Generic;

namespace Middle
{
    public class Slot
    {
        public int Id;
        public List<bool> towerLockStatus = new List<bool>();
        public List<bool> weaponUnlockStatus = new List<bool>();
        public List<MapStatus> mapStatus = new List<MapStatus>();
        public List<int> mapsIdUnlockBuyMoney = new List<int>();


        public int starCount = 0;
        public int starTotal = 0;

        /// <summary>
        /// Sets the first map to ZeroStar and every other map to Lock, then zeroes the star
        /// counters; the unlock lists and bought maps are kept. An empty map list skips the map
        /// step.
        /// </summary>
        public void Reset()
        {
            if (mapStatus.Count > 0)
            {
                mapStatus[0] = MapStatus.ZeroStar;
                for (int i = 1; i < mapStatus.Count; i++)
                {
                    mapStatus[i] = MapStatus.Lock;
                }
            }

            starCount = 0;
            starTotal = 0;
        }
    }
}
