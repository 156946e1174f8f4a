/*
 * Lazily created singleton holding the active slot's progress: map statuses, tower and weapon
 * unlocks, and maps bought with money. SetAllValue swaps in lists from a slot and shares them by
 * reference; the setters change one entry and then write the whole list through DataDelivery.
 * StarCount sums the map statuses by their integer values and counts non-positive ones as zero.
 * The highest map id and the bought-map flags are also kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

namespace Middle
{
    public class UserData
    {
        private List<MapStatus> mapStatus = new List<MapStatus>();
        private List<bool> towerUnlockStatus = new List<bool>();
        private List<bool> weaponUnlockStatus = new List<bool>();
        private List<int> mapsIdUnlockBuyMoney = new List<int>();
        private static UserData instance;
        public int SlotIdSelecting { get; set; }

        /// <summary>
        /// Stored only in PlayerPrefs under LAST_MAP_ID, defaulting to 0, and not part of any slot.
        /// </summary>
        public int maxMapIdUnlocked
        {
            get
            {
                return PlayerPrefs.GetInt("LAST_MAP_ID", 0);
            }

            set
            {
                PlayerPrefs.SetInt("LAST_MAP_ID", value);
            }
        }

        public int StarCount
        {
            get
            {
                int count = 0;
                foreach (var item in mapStatus)
                {
                    // Each status adds its integer value and non-positive values add nothing, e.g.
                    // entries worth 3, 5 and -1 sum to 8.
                    count += (int)item <= 0 ? 0 : (int)item;
                }
                return count;
            }
        }

        public static UserData Instance
        {
            get
            {

                if (instance == null)
                {
                    instance = new UserData();
                }

                return instance;
            }
        }

        public void SetMapStatus(int mapId, MapStatus mapStatus)
        {
            if (mapId < this.mapStatus.Count)
            {
                // Only raises a status: a value lower than or equal to the stored one is ignored,
                // so a worse replay keeps the best result.
                if (mapStatus > this.mapStatus[mapId])
                {
                    this.mapStatus[mapId] = mapStatus;

                    // Raising a map also opens the next one by setting it to ZeroStar, but only if
                    // it is still Lock; a next map that already has progress is left alone.
                    if (mapId + 1 < this.mapStatus.Count && this.mapStatus[mapId + 1] == MapStatus.Lock)
                        this.mapStatus[mapId + 1] = MapStatus.ZeroStar;

                    // Saves the whole list only when a status was raised.
                    Data.DataDelivery.Instance.WriteMapStatus(this.mapStatus);
                }
            }
            else
            {
                Debug.LogError("mapId out of range.");
            }
        }

        public void SetTowerLockStatus(int towerId, bool status)
        {
            if (towerId < towerUnlockStatus.Count)
            {
                towerUnlockStatus[towerId] = status;
                Data.DataDelivery.Instance.WriteTowerLockStatus(towerUnlockStatus);
            }
            else
            {
                Debug.LogError("towerId out of range.");
            }
        }
        internal bool GetWeaponLockStatus(int id)
        {
            if (id >= 0 && id < weaponUnlockStatus.Count)
            {
                return weaponUnlockStatus[id];
            }

            // Any id outside the list, including a negative one, returns true.
            return true;
        }
        public void SetWeaponLockStatus(int id)
        {
            if (id < weaponUnlockStatus.Count)
            {
                // Always sets true; this method never sets an entry to false.
                weaponUnlockStatus[id] = true;
                Data.DataDelivery.Instance.WriteWeaponUlockStatus(weaponUnlockStatus);
            }
            else
            {
                Debug.LogError("weaponId out of range.");
            }
        }

        public void SetMapStatus(int mapId, int starNumber)
        {
            // Star counts outside 0 to 5 keep the ZeroStar default, e.g. 7 becomes ZeroStar, which
            // still goes through the raise-only check.
            MapStatus status = MapStatus.ZeroStar;
            switch (starNumber)
            {
                case 0: status = MapStatus.ZeroStar; break;
                case 1: status = MapStatus.OneStar; break;
                case 2: status = MapStatus.TwoStar; break;
                case 3: status = MapStatus.ThreeStar; break;
                case 4: status = MapStatus.FourStar; break;
                case 5: status = MapStatus.FiveStar; break;
            }
            SetMapStatus(mapId, status);
        }

        public MapStatus GetMapStatus(int mapId)
        {
            if (mapId < mapStatus.Count)
            {
                return mapStatus[mapId];
            }
            else
            {
                Debug.LogError("mapId out of range.");
                // An id out of range logs an error and reads as Lock.
                return MapStatus.Lock;
            }
        }

        public List<MapStatus> GetMapStatus()
        {
            // Returns the live list, so edits by callers change this state and the slot it came
            // from.
            return mapStatus;
        }

        public bool GetTowerUnlockStatus(int towerId)
        {
            if (towerId >= 0 && towerId < towerUnlockStatus.Count)
            {
                return towerUnlockStatus[towerId];
            }
            else
            {
                Debug.LogError("towerId out of range.");
                return false;
            }
        }

        public List<bool> GetTowerLockStatus()
        {
            return towerUnlockStatus;
        }

        /// <summary>
        /// The weapon and bought-map lists are left as they were.
        /// </summary>
        public void SetAllValue(List<MapStatus> mapStatus, List<bool> towerUnlockStatus)
        {
            this.mapStatus = mapStatus;
            this.towerUnlockStatus = towerUnlockStatus;
        }

        public void SetAllValue(Slot slot)
        {
            this.SlotIdSelecting = slot.Id;
            this.mapStatus = slot.mapStatus;
            this.towerUnlockStatus = slot.towerLockStatus;
            this.weaponUnlockStatus = slot.weaponUnlockStatus;
            this.mapsIdUnlockBuyMoney = slot.mapsIdUnlockBuyMoney;
        }

        public int GetTowerCount()
        {
            return towerUnlockStatus.Count;
        }

        /// <summary>
        /// Adds every map in the area of mapId to the bought list, skipping ids already there, and
        /// sets mapId itself to ZeroStar through the raise-only SetMapStatus. The bought list is
        /// saved once after the loop.
        /// </summary>
        public void SetAreaStatus(int mapId)
        {
            MapStatus status = MapStatus.ZeroStar;
            List<Parameter.MapInfo> listMapWorld = Parameter.WorldMapParameter.Instance.GetListMap();

            int areaId = Parameter.WorldMapParameter.Instance.GetAreaId(mapId);

            foreach (Parameter.MapInfo mapInfo in listMapWorld)
            {
                if (mapInfo.areaId == areaId)
                {
                    int id = mapInfo.id;

                    if (!mapsIdUnlockBuyMoney.Contains(id))
                        mapsIdUnlockBuyMoney.Add(id);
                }

                if (mapInfo.id == mapId)
                    SetMapStatus(mapId, status);
            }

            Data.DataDelivery.Instance.WriteMapsIdUnlockBuyMoney(mapsIdUnlockBuyMoney);
        }

        public void SetUnlockMapBuyMonney(int mapId)
        {
            // The PlayerPrefs key is the prefix plus the map id, e.g. map 4 uses "UnlockedMap4";
            // the id is added to the list only when the key is new.
            if (!PlayerPrefs.HasKey(KeyUnlockMap + mapId))
            {
                PlayerPrefs.SetInt(KeyUnlockMap + mapId, 1);
                mapsIdUnlockBuyMoney.Add(mapId);
            }
        }

        public bool HasUnlockedMap(int mapId)
        {
            // Checks only the in-memory list, not the PlayerPrefs keys.
            return mapsIdUnlockBuyMoney.Contains(mapId);
        }

        public const string KeyUnlockMap = "UnlockedMap";
    }
}
