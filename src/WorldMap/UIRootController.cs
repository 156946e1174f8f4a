/*
 * Acts as the world map's UI root. It creates each popup lazily from a prefab on first access and
 * keeps the map buttons refreshable. Each popup property instantiates its prefab only while the
 * cached controller is null, parents it here at unit scale and raises the matching exist flag.
 * UnlockArea records an area unlock, reloads every map button and closes the star notice popup.
 * ShowSelectedMap moves the selection marker onto a chosen map button.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WorldMap
{
    public class UIRootController : SingletonMonoBehaviour<UIRootController>
    {

        [SerializeField]
        private GameObject shop;
        [SerializeField]
        private GameObject wiki;
        [SerializeField]
        private GameObject maplevel;
        [SerializeField]
        private GameObject settingPopup;
        [SerializeField]
        private GameObject creditPopup;

        [SerializeField]
        private GameObject starPopup;
        [SerializeField]
        private GameObject quitPopup;
        [SerializeField]
        private GameObject askRatePopup;
        [SerializeField]
        private GameObject selectedMap;

        private ShopPopupController _shopPopupController;
        private MapLevelPopupController _mapLevelPopupController;
        private WikiPopupController _wikiPopupController;
        private SettingPopupController _settingPopupController;
        private CreditPopupController _creditPopupController;
        private StarNoticePopupController _starNoticePopupController;
        private PanelQuitGamePopupController _quitGamePopupController;
        private AskRatePopupController _askRatePopupController;

        /// <summary>
        /// The exist flags are set true only when a popup is created by its property, so they show
        /// whether it was ever built through here.
        /// </summary>
        [HideInInspector]
        public bool isShopExist = false;
        [HideInInspector]
        public bool isWikiExist = false;
        [HideInInspector]
        public bool isMapLevelExist = false;
        [HideInInspector]
        public bool isSettingPopupExist = false;
        [HideInInspector]
        public bool isCreditPopupExist = false;
        [HideInInspector]
        public bool isStarNoticePopupExist = false;
        [HideInInspector]
        public bool isQuitGamePopupExist = false;
        [HideInInspector]
        public bool isAskRatePopupExist = false;

        /// <summary>
        /// Filled in the editor through the AddListMapButton context menu; ReloadAllMap walks it.
        /// </summary>
        public List<MapButtonController> listMapButton = new List<MapButtonController>();

        public ShopPopupController shopPopupController
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed popup as null, so the next
                // access creates a fresh one.
                if (_shopPopupController == null)
                {
                    GameObject go = Instantiate(shop);
                    // The popup is parented under this root and then given unit scale, so it is
                    // not shown at an inherited scale.
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    _shopPopupController = go.GetComponent<ShopPopupController>();
                    isShopExist = true;

                }
                return _shopPopupController;
            }

            // Assigning null, or a destroyed controller, makes the next get build the popup again.
            set
            {
                _shopPopupController = value;
            }

        }

        public MapLevelPopupController mapLevelPopupController
        {
            get
            {
                if (_mapLevelPopupController == null)
                {
                    GameObject go = Instantiate(maplevel);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    _mapLevelPopupController = go.GetComponent<MapLevelPopupController>();
                    isMapLevelExist = true;
                }
                return _mapLevelPopupController;
            }
            set
            {
                _mapLevelPopupController = value;
            }
        }

        public WikiPopupController wikiPopupController
        {
            get
            {
                if (_wikiPopupController == null)
                {
                    GameObject go = Instantiate(wiki);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    _wikiPopupController = go.GetComponent<WikiPopupController>();
                    isWikiExist = true;
                }
                return _wikiPopupController;
            }
            set
            {
                _wikiPopupController = value;
            }
        }

        public SettingPopupController settingPopupController
        {
            get
            {
                if (_settingPopupController == null)
                {
                    GameObject go = Instantiate(settingPopup);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    _settingPopupController = go.GetComponent<SettingPopupController>();
                    isSettingPopupExist = true;
                }
                return _settingPopupController;
            }
            set
            {
                _settingPopupController = value;
            }
        }

        public CreditPopupController creditPopupController
        {
            get
            {
                if (_creditPopupController == null)
                {
                    GameObject go = Instantiate(creditPopup);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    _creditPopupController = go.GetComponent<CreditPopupController>();
                    isCreditPopupExist = true;
                }
                return _creditPopupController;
            }
            set
            {
                _creditPopupController = value;
            }
        }

        public StarNoticePopupController starNoticePopupController
        {
            get
            {
                if (_starNoticePopupController == null)
                {
                    GameObject go = Instantiate(starPopup);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    _starNoticePopupController = go.GetComponent<StarNoticePopupController>();
                    isStarNoticePopupExist = true;
                }
                return _starNoticePopupController;
            }
            set
            {
                _starNoticePopupController = value;
            }
        }

        public PanelQuitGamePopupController quitGamePopupController
        {
            get
            {
                if (_quitGamePopupController == null)
                {
                    GameObject go = Instantiate(quitPopup);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    // This assigns through the property setter, which stores the controller in the
                    // backing field that the getter returns.
                    quitGamePopupController = go.GetComponent<PanelQuitGamePopupController>();
                    isQuitGamePopupExist = true;
                }
                return _quitGamePopupController;
            }
            set
            {
                _quitGamePopupController = value;
            }

        }
        public AskRatePopupController AskRatePopupController
        {
            get
            {
                if (_askRatePopupController == null)
                {
                    GameObject go = Instantiate(askRatePopup);
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    // This goes through the setter as well, so the backing field is filled before
                    // it is returned.
                    AskRatePopupController = go.GetComponent<AskRatePopupController>();
                    isAskRatePopupExist = true;
                }
                return _askRatePopupController;
            }
            set
            {
                _askRatePopupController = value;
            }

        }

        public void UnlockArea(int mapId)
        {
            // The unlock is stored before the reload, so each map button reads the new status.
            Middle.UserData.Instance.SetAreaStatus(mapId);
            ReloadAllMap();
        }

        [ContextMenu("AddListMapButton")]
        private void AddListMapButton()
        {
            // Clearing first lets the menu be run again without adding duplicates.
            listMapButton.Clear();
            // Without the includeInactive flag, only active child buttons are collected.
            MapButtonController[] maps = transform.GetComponentsInChildren<MapButtonController>();
            foreach (MapButtonController map in maps)
            {
                listMapButton.Add(map);
            }
        }

        private void ReloadAllMap()
        {
            foreach (MapButtonController mapButton in listMapButton)
            {
                mapButton.Reload();
            }
            // Goes through the lazy property, so a star popup is created first if none exists and
            // is then closed.
            starNoticePopupController.Close();
        }

        public void ShowSelectedMap(Transform parent)
        {
            // SetParent keeps the world position by default, so the local position is zeroed next
            // to put the marker at the parent's origin.
            selectedMap.transform.SetParent(parent);
            selectedMap.transform.localPosition = Vector3.zero;
        }
    }
}
