/*
 * Lazily created facade that forwards slot, star, sound, music, vibration, price and unlock
 * queries to the Config, UserData and TowerParameter singletons, so callers reach them through one
 * object. It keeps no state of its own beyond the instance.
 */
namespace Middle
{
    public class MiddleDelivery
    {
        static MiddleDelivery instance;

        public static MiddleDelivery Instance
        {
            get
            {

                if (instance == null)
                    instance = new MiddleDelivery();

                return instance;
            }
        }

        public int GetSlotCount()
        {
            return Config.Instance.GetSlotCount();
        }

        /// <summary>
        /// Loads a slot into both singletons; UserData takes the slot's lists by reference, so
        /// later progress changes also show up in the slot's lists.
        /// </summary>
        public void SetGameValue(Slot slot)
        {
            // Create config data
            Config.Instance.SetAllValue(slot);
            // Create gamedata data
            UserData.Instance.SetAllValue(slot);
        }

        public int GetStarCount()
        {
            return UserData.Instance.StarCount;
        }

        public bool Music
        {
            get
            {
                return Config.Instance.Music;
            }

            set
            {
                // Goes through Config, so setting also saves the value, switches the menu music
                // and raises the analytics event.
                Config.Instance.Music = value;
            }
        }

        public bool Sound
        {
            get
            {
                return Config.Instance.Sound;
            }

            set
            {
                Config.Instance.Sound = value;
            }
        }
        public bool Vibation
        {
            get
            {
                return Config.Instance.Vibration;
            }

            // Goes through Config's setter, so the value is saved and reported to analytics.
            set
            {
                Config.Instance.Vibration = value;
            }
        }

        internal int GetPrice(int id, int level)
        {
            return Parameter.TowerParameter.Instance.GetPrice(id, level);
        }

        internal bool GetUnlockTowerStatus(int towerId)
        {
            return UserData.Instance.GetTowerUnlockStatus(towerId);
        }

        internal bool GetUnlockWeaponStatus(int weaponId)
        {
            // Returns UserData's weapon flag, which is true for any id outside the list.
            return UserData.Instance.GetWeaponLockStatus(weaponId);
        }

        internal bool GetIsAirAttack(int id)
        {
            return Parameter.TowerParameter.Instance.GetIsAirAttack(id);
        }
    }
}
