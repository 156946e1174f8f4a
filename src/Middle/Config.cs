/*
 * Lazily created settings singleton that loads sound, music, vibration, purchase and rating flags
 * from storage on first access. The sound, music and vibration setters save the value and raise an
 * analytics event by filling the shared PlatformEvent's category, action and label and then
 * invoking it; the music setter also switches the menu music. BlockAds, BuyAll, Update1 and
 * Restore read storage again on every get, while the other flags return the cached field. The slot
 * count lives in a field that defaults to 3 and is kept apart from the SlotCount property.
 */
namespace Middle
{
    public class Config
    {
        // Options
        bool isSoundOn;
        bool isMusicOn;
        bool isVibrationOn;
        bool isBlockAd;
        bool isBuyAll;
        bool isRestore;
        bool isUpdate1;
        bool isRate;
        int slotCount = 3;
        /// <summary>
        /// Created on the first Instance access.
        /// </summary>
        static Config instance;

        /// <summary>
        /// Each flag is read once from storage here; Rate comes from ReadWriteData instead of
        /// DataDelivery.
        /// </summary>
        public Config()
        {
            isSoundOn = Data.DataDelivery.Instance.ReadSound();
            isMusicOn = Data.DataDelivery.Instance.ReadMusic();
            isVibrationOn = Data.DataDelivery.Instance.ReadVibrate();
            isBlockAd = Data.DataDelivery.Instance.ReadBlockAd();
            isBuyAll = Data.DataDelivery.Instance.ReadBuyAll();
            isUpdate1 = Data.DataDelivery.Instance.ReadUpdate1();
            isRestore = Data.DataDelivery.Instance.ReadRestore();
            isRate  = Data.ReadWriteData.Instance.ReadRate();         
        }

        /// <summary>
        /// Plain auto-properties with nothing behind them; SlotCount here does not share a value
        /// with slotCount or GetSlotCount.
        /// </summary>
        public bool IsReadedSlotData { get; set; }

        public int SlotCount { get; set; }

        public int LineCount { get; set; }

        public int MapCount { get; set; }

        public int PixelPerUnit { get; set; }

        public int ItemCount { get; set; }

        public static Config Instance
        {
            get
            {
                if (instance == null)
                    instance = new Config();

                return instance;
            }
        }

        public bool Sound
        {
            get
            {
                return isSoundOn;
            }

            set
            {
                isSoundOn = value;
                Data.DataDelivery.Instance.WriteSound(value);
                // Category, action and label are set on the shared PlatformEvent before Invoke, so
                // they hold this change's values when the event is raised.
                Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_MUSIC;
                Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CHANGE;
                Singleton<PlatformEvent>.Instance.analyticLabelName = isSoundOn ? KeyAnalytics.LABE_SOUND_ON : KeyAnalytics.LABE_SOUND_OFF;
                Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
            }
        }

        public bool Music
        {
            get
            {
                return isMusicOn;
            }

            set
            {
                isMusicOn = value;
                Data.DataDelivery.Instance.WriteMusic(isMusicOn);

                // Applies the change to the menu music right away, as well as saving it.
                if (isMusicOn)
                    MenuBackgroundMusic.Instance.TurnOn();
                else
                    MenuBackgroundMusic.Instance.TurnOff();

                Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_MUSIC;
                Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CHANGE;
                Singleton<PlatformEvent>.Instance.analyticLabelName = isMusicOn ? KeyAnalytics.LABE_MUSIC_ON : KeyAnalytics.LABE_MUSIC_OFF;
                Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
            }
        }

        public bool Vibration
        {
            get
            {
                return isVibrationOn;
            }

            set
            {
                isVibrationOn = value;
                Data.DataDelivery.Instance.WriteVibration(isVibrationOn);
                Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_VIBRATE;
                Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CHANGE;
                Singleton<PlatformEvent>.Instance.analyticLabelName = isVibrationOn ? KeyAnalytics.LABE_VIBRATE_ON : KeyAnalytics.LABE_VIBRATE_OFF;
                Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
            }
        }

        public bool BlockAds
        {
            get
            {
                // Reads storage on each get and overwrites the cached field with the result, so
                // changes written elsewhere are seen.
                isBlockAd = Data.DataDelivery.Instance.ReadBlockAd();
                return isBlockAd;
            }

            set
            {
                isBlockAd = value;
                Data.DataDelivery.Instance.WriteBlockAds(value);
            }
        }

        public bool BuyAll
        {
            get
            {
                isBuyAll = Data.DataDelivery.Instance.ReadBuyAll();
                return isBuyAll;
            }

            set
            {
                isBuyAll = value;
                Data.DataDelivery.Instance.WriteBuyAll(value);
            }
        }

        public bool Update1
        {
            get
            {
                isUpdate1 = Data.DataDelivery.Instance.ReadUpdate1();
                return isUpdate1;
            }

            set
            {
                isUpdate1 = value;
                Data.DataDelivery.Instance.WriteUpdate1(value);

            }
        }

        public bool Restore
        {
            get
            {
                isRestore = Data.DataDelivery.Instance.ReadRestore();
                return isRestore;
            }

            set
            {
                isRestore = value;
                Data.DataDelivery.Instance.WriteRestore(value);
            }
        }

        public bool Rate
        {
            get
            {
                return isRate;
            }

            set
            {
                isRate = value;
                // WriteRate is called without the new value; the field holds it for the getter.
                Data.ReadWriteData.Instance.WriteRate();
            }
        }

        /// <summary>
        /// Sets the cached flags only; unlike the property setters it writes nothing to storage,
        /// sends no analytics and leaves the music player alone.
        /// </summary>
        public void SetAllValue(bool sound, bool music, bool vibration, bool blockAds)
        {
            isSoundOn = sound;
            isMusicOn = music;
            isVibrationOn = vibration;
            isBlockAd = blockAds;
        }

        /// <summary>
        /// Has no body, so MiddleDelivery.SetGameValue leaves the settings unchanged through this
        /// call.
        /// </summary>
        public void SetAllValue(Slot slot)
        {
        }

        /// <summary>
        /// Returns the field, 3 unless SetSlotCount changed it, not the SlotCount property.
        /// </summary>
        public int GetSlotCount()
        {
            return slotCount;
        }

        public void SetSlotCount(int slotCount)
        {
            this.slotCount = slotCount;
        }
    }
}
