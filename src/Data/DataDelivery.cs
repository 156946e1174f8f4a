/*
 * Stores settings and purchase flags as 0 or 1 integers in PlayerPrefs and writes the selected
 * slot's lists, reached through the lazily created Instance; ReadWriteData reads the lists back
 * with the same key constants.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// Settings and purchase flags in PlayerPrefs, plus the selected slot's lists, each stored as
    /// one comma-separated string under "&lt;slot id&gt;&lt;key&gt;". Sound, music and vibration
    /// default on, the flags off.
    /// </summary>
    public class DataDelivery
    {
        /// <summary>
        /// Key suffixes shared with ReadWriteData.ReadSlotData; the slot id goes in front, so slot
        /// 2's map list lives under "2_MAP_STATUS". Renaming one leaves saved data unread.
        /// </summary>
        internal const string KeyMapStatus = "_MAP_STATUS";
        internal const string KeyTowerUnlock = "_TOWER_UNLOCK";
        internal const string KeyWeaponUnlock = "_WEAPON_UNLOCK";
        internal const string KeyMapsBought = "_MAPS_BOUGHT";
        static DataDelivery instance;

        /// <summary>
        /// Created on first use and reused afterwards; the class holds no other state.
        /// </summary>
        public static DataDelivery Instance
        {
            get
            {
                if (instance == null)
                    instance = new DataDelivery();

                return instance;
            }
        }

        public bool ReadSound()
        {
            // Any stored value other than 1 reads as false; a missing key gives the default, 1 for
            // sound, music and vibration and 0 for the flags below.
            return PlayerPrefs.GetInt("SOUND", 1) == 1;
        }

        public void WriteSound(bool value)
        {
            PlayerPrefs.SetInt("SOUND", value ? 1 : 0);
        }

        public bool ReadMusic()
        {
            return PlayerPrefs.GetInt("MUSIC", 1) == 1;
        }

        public void WriteMusic(bool value)
        {
            PlayerPrefs.SetInt("MUSIC", value ? 1 : 0);
        }

        public bool ReadVibrate()
        {
            return PlayerPrefs.GetInt("VIBRATE", 1) == 1;
        }

        public void WriteVibration(bool value)
        {
            PlayerPrefs.SetInt("VIBRATE", value ? 1 : 0);
        }

        public bool ReadBlockAd()
        {
            return PlayerPrefs.GetInt("BLOCK_AD", 0) == 1;
        }

        public void WriteBlockAds(bool value)
        {
            PlayerPrefs.SetInt("BLOCK_AD", value ? 1 : 0);
        }

        public bool ReadBuyAll()
        {
            return PlayerPrefs.GetInt("BUY_ALL", 0) == 1;
        }

        public void WriteBuyAll(bool value)
        {
            PlayerPrefs.SetInt("BUY_ALL", value ? 1 : 0);
        }

        public bool ReadUpdate1()
        {
            return PlayerPrefs.GetInt("UPDATE_1", 0) == 1;
        }

        public void WriteUpdate1(bool value)
        {
            PlayerPrefs.SetInt("UPDATE_1", value ? 1 : 0);
        }

        public bool ReadRestore()
        {
            return PlayerPrefs.GetInt("RESTORE", 0) == 1;
        }

        public void WriteRestore(bool value)
        {
            PlayerPrefs.SetInt("RESTORE", value ? 1 : 0);
        }

        /// <summary>
        /// Each status is stored as its enum integer; when nothing is saved, ReadSlotData gives 1
        /// for the first map and -1 for the rest.
        /// </summary>
        public void WriteMapStatus(List<MapStatus> mapStatus)
        {
            WriteList(KeyMapStatus, mapStatus.ConvertAll(status => (int)status));
        }

        public void WriteTowerLockStatus(List<bool> towerUnlockStatus)
        {
            WriteList(KeyTowerUnlock, towerUnlockStatus.ConvertAll(unlocked => unlocked ? 1 : 0));
        }

        public void WriteWeaponUlockStatus(List<bool> weaponUnlockStatus)
        {
            WriteList(KeyWeaponUnlock, weaponUnlockStatus.ConvertAll(unlocked => unlocked ? 1 : 0));
        }

        public void WriteMapsIdUnlockBuyMoney(List<int> mapsId)
        {
            WriteList(KeyMapsBought, mapsId);
        }

        void WriteList(string key, List<int> values)
        {
            // Uses the slot selected at write time rather than a parameter; values [1, 0, -1]
            // become "1,0,-1". An empty list stores an empty string, which ReadList returns as an
            // empty list because the key now exists.
            PlayerPrefs.SetString(Middle.UserData.Instance.SlotIdSelecting + key, string.Join(",", values));
        }
    }
}
