/*
 * Scene controller for the world map. Awake publishes the instance in a static field, restores
 * time settings, hides the loading screen and clears the pause flag. Start loads save slot 0 if it
 * has not been read yet, plays the menu music, reports the main menu view to analytics and may ask
 * for a rating after a victory. Each frame, an Escape release closes one open popup in a fixed
 * priority order, or opens the quit popup when none is open.
 */
using UnityEngine;
using Middle;
using Data;
using Gameplay;

namespace WorldMap
{
    public class WorldMapManager : MonoBehaviour
    {
        /// <summary>
        /// Static handle to the latest instance. Each Awake overwrites it, and nothing here clears
        /// it.
        /// </summary>
        public static WorldMapManager Current;

        public void Awake()
        {
            Current = this;

            // Restores normal speed and a 0.02 s fixed step, which is 50 physics updates per
            // second, so a pause or slow-down set elsewhere does not carry into the map.
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            HideLoading();
            GameData.Instance.IsPause = false;
        }

        private void HideLoading()
        {
            Loading.Instance.HideLoading();
        }

        public void Start()
        {
            AudioListener.pause = false;
            // The read is skipped when the config flag says slot data was already read.
            if (!Config.Instance.IsReadedSlotData)
            {
                ReadWriteData.Instance.ReadSlotData(0);
            }

            MenuBackgroundMusic.Instance.Play();

            // The view name is assigned before the event is invoked, so the event fires with the
            // main menu name already in place.
            Singleton<PlatformEvent>.Instance.analyticViewname = KeyAnalytics.VIEW_MAIN_MENU;
            Singleton<PlatformEvent>.Instance.analyticView.Invoke();

            // The prompt needs a victory, map 2 not locked, and no rating recorded. IsVictory is
            // reset only when the popup opens, so a victory with Rate already true leaves it true.
            if (GameData.Instance.IsVictory && UserData.Instance.GetMapStatus(2) != MapStatus.Lock)
            {
                if (!Config.Instance.Rate)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.AskRatePopupController.Open();
                    GameData.Instance.IsVictory = false;
                }
            }
        }

        public void EnterGame()
        {
            // The coroutine runs on this component, so deactivating or destroying its game object
            // stops the load partway.
            StartCoroutine(GameApplication.Instance.IELoadScene("gameplay"));
        }

        #region BackKey
        public void Update()
        {
            UpdateKeyBack();
        }

        private void UpdateKeyBack()
        {
            // In Unity, Escape also receives the Android back button. Each release closes at most
            // one popup, checked from top priority down, and then returns.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Each existence flag is tested first, and && short-circuits, so a popup
                // controller is touched only if the flag is set.
                if (SingletonMonoBehaviour<UIRootController>.Instance.isAskRatePopupExist &&
                   SingletonMonoBehaviour<UIRootController>.Instance.AskRatePopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.AskRatePopupController.Close();
                    return;
                }
                if (SingletonMonoBehaviour<UIRootController>.Instance.isWikiExist &&
                    SingletonMonoBehaviour<UIRootController>.Instance.wikiPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.wikiPopupController.Close();
                    return;
                }
                // With the map level popup also present, an open shop closes before the map level
                // checks below. The next branch covers the shop when the map level is absent.
                if (SingletonMonoBehaviour<UIRootController>.Instance.isShopExist &&
                         SingletonMonoBehaviour<UIRootController>.Instance.isMapLevelExist &&
                         SingletonMonoBehaviour<UIRootController>.Instance.shopPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.shopPopupController.Close();
                    return;
                }
                if (SingletonMonoBehaviour<UIRootController>.Instance.isShopExist &&
                    SingletonMonoBehaviour<UIRootController>.Instance.shopPopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.shopPopupController.Close();
                    return;
                }
                // Credits open from settings, so an open credit popup closes before the settings
                // popup itself.
                if (SingletonMonoBehaviour<UIRootController>.Instance.isSettingPopupExist)
                {
                    if (SingletonMonoBehaviour<UIRootController>.Instance.isCreditPopupExist &&
                        SingletonMonoBehaviour<UIRootController>.Instance.creditPopupController.isOpen)
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.creditPopupController.Close();
                        return;
                    }
                    if (SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.isOpen)
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.settingPopupController.Close();
                        return;
                    }
                }
                // The shop confirmation nested in the map level popup closes before the map level
                // popup.
                if (SingletonMonoBehaviour<UIRootController>.Instance.isMapLevelExist)
                {
                    if (SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.isOpen)
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.Close();
                        return;
                    }
                    if (SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.isOpen)
                    {
                        SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.Close();
                        return;
                    }
                }
                if (SingletonMonoBehaviour<UIRootController>.Instance.isQuitGamePopupExist &&
                         SingletonMonoBehaviour<UIRootController>.Instance.quitGamePopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.quitGamePopupController.Close();
                    return;
                }
                if (SingletonMonoBehaviour<UIRootController>.Instance.isStarNoticePopupExist &&
                         SingletonMonoBehaviour<UIRootController>.Instance.starNoticePopupController.isOpen)
                {
                    SingletonMonoBehaviour<UIRootController>.Instance.starNoticePopupController.Close();
                    return;
                }
                // Reached only when no popup above is open. A later Escape then closes the quit
                // popup through the check above.
                SingletonMonoBehaviour<UIRootController>.Instance.quitGamePopupController.Open();
            }
        }
        #endregion

    }
}
