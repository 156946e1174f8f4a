using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// The rate flag, the kill count and the save slots in PlayerPrefs.
    /// </summary>
    public class ReadWriteData
    {
        static ReadWriteData instance;

        public static ReadWriteData Instance
        {
            get
            {
                if (instance == null)
                    instance = new ReadWriteData();

                return instance;
            }
        }

        public bool ReadRate()
        {
            return PlayerPrefs.GetInt("RATE", 0) == 1;
        }

        /// <summary>
        /// Marks the game as rated.
        /// </summary>
        public void WriteRate()
        {
            PlayerPrefs.SetInt("RATE", 1);
        }

        public int ReadKillEnemyCount()
        {
            return PlayerPrefs.GetInt("KILL_ENEMY_COUNT", 0);
        }

        public void WriteKillEnemyCount(int count)
        {
            PlayerPrefs.SetInt("KILL_ENEMY_COUNT", count);
        }

        /// <summary>
        /// Reads the slot's lists, each falling back to a new game's when never saved: first map
        /// open with no stars and the rest locked, towers 0-7 and weapon 0 unlocked, no area
        /// bought. The slot then becomes the game's current one.
        /// </summary>
        public void ReadSlotData(int slot)
        {
            Middle.Slot data = new Middle.Slot();
            data.Id = slot;

            int mapCount = Parameter.WorldMapParameter.Instance.GetListMap().Count;
            foreach (int value in ReadList(slot + DataDelivery.KeyMapStatus, mapCount, 1, 0, -1))
                data.mapStatus.Add((MapStatus)value);

            int towerCount = Parameter.TowerParameter.Instance.GetNumberOfTower();
            foreach (int value in ReadList(slot + DataDelivery.KeyTowerUnlock, towerCount, 8, 1, 0))
                data.towerLockStatus.Add(value == 1);

            int weaponCount = Parameter.WeaponParameter.Instance.GetNumberOfWeapon();
            foreach (int value in ReadList(slot + DataDelivery.KeyWeaponUnlock, weaponCount, 1, 1, 0))
                data.weaponUnlockStatus.Add(value == 1);

            data.mapsIdUnlockBuyMoney = ReadList(slot + DataDelivery.KeyMapsBought, 0, 0, 0, 0);

            Middle.MiddleDelivery.Instance.SetGameValue(data);
            Middle.Config.Instance.IsReadedSlotData = true;
        }

        /// <summary>
        /// The saved comma-separated list, or, when none is saved, count entries: the first
        /// openCount of them open, the rest closed.
        /// </summary>
        List<int> ReadList(string key, int count, int openCount, int open, int closed)
        {
            List<int> list = new List<int>();

            if (PlayerPrefs.HasKey(key))
            {
                foreach (string value in PlayerPrefs.GetString(key).Split(','))
                {
                    if (value.Length > 0)
                        list.Add(int.Parse(value));
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    list.Add(i < openCount ? open : closed);
            }

            return list;
        }
    }
}
