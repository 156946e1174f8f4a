/*
 * Button for one map on the world map. SetValue runs on Start and on Reload. It reads the map
 * name, this id's stored star status, the star requirement and whether the map was bought, then
 * decides whether the map is locked. A locked map hides the box, background and number; an
 * unlocked one shows them along with its stars. A click on an unlocked map shows the star notice
 * when stars are short and the map was neither bought nor test-unlocked. Otherwise it opens the
 * level popup at this button's position.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class MapButtonController : MonoBehaviour
    {
        /// <summary>
        /// Zero-based index used for both the map status list and the map parameters. The debug
        /// label shows id + 1.
        /// </summary>
        public int id;

        [SerializeField]
        public GameObject insideBg;

        [SerializeField]
        private GameObject boxObj;

        [SerializeField]
        private UISprite[] starSprites;

        private int starNumber;
        private string mapName;
        private bool locked;
        private bool isRequireStar;
        private int starCountRequirement;
        private bool unlockedByMoney;

        [Header("ForTest")]
        [SerializeField]
        private UILabel mapno;

        private void Start()
        {
            SetValue();
        }

        public void Reload()
        {
            SetValue();
        }

        private void SetValue()
        {
            mapName = Parameter.WorldMapParameter.Instance.GetMapInfo(id).name;
            // A negative value leaves the map locked in CheckLockStatus. Exactly 0 means reachable
            // with no stars, which CheckNewUnlock highlights.
            starNumber = (int)Middle.UserData.Instance.GetMapStatus()[id];
            starCountRequirement = Parameter.WorldMapParameter.Instance.GetStarCountRequirement(id);
            unlockedByMoney = Middle.UserData.Instance.HasUnlockedMap(id);
            locked = CheckLockStatus();
            if (Singleton<TestConfig>.Instance.UnlockAllMaps)
            {
                locked = false;
            }

            if (locked)
            {
                ViewLocked();
            }
            else
            {
                ViewUnlocked();
            }
        }

        /// <summary>
        /// Also sets isRequireStar as a side effect, which OnClick reads later. If the previous map
        /// has any stars, this map is unlocked at once. Otherwise a map more than one past
        /// maxMapIdUnlocked is locked, and the rest are locked only when their own status is
        /// negative. Example: with maxMapIdUnlocked 2 and map 3 at zero stars, map 4 is locked,
        /// while map 3 is locked only if its status is below 0.
        /// </summary>
        private bool CheckLockStatus()
        {
            if (Middle.MiddleDelivery.Instance.GetStarCount() < starCountRequirement)
            {
                isRequireStar = true;
            }
            else
            {
                isRequireStar = false;
            }
            if (id - 1 >= 0)
            {
                int earlierMapStarNumber = (int)Middle.UserData.Instance.GetMapStatus()[id - 1];
                if (earlierMapStarNumber > 0)
                {
                    return false;
                }
            }

            if (id > Middle.UserData.Instance.maxMapIdUnlocked + 1) return true;

            return starNumber < 0;
        }

        private void ViewLocked()
        {
            boxObj.SetActive(false);
            insideBg.SetActive(false);
            mapno.gameObject.SetActive(false);
        }

        private void ViewUnlocked()
        {
            boxObj.SetActive(true);
            ShowStars(starNumber);
            insideBg.SetActive(true);
            CheckNewUnlock();
            mapno.gameObject.SetActive(true);
        }

        public void OnClick()
        {
            if (locked)
            {
                return;
            }
            // Locking and star requirement are separate checks, so an unlocked map can still be
            // blocked here by a short star count.
            if (!unlockedByMoney && isRequireStar && !Singleton<TestConfig>.Instance.UnlockAllMaps)
            {
                ShowPopupRequireStar();
                return;
            }

            SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.Init(id, transform.position);
            UISoundManager.Instance.PlayClick();
        }

        private void ShowPopupRequireStar()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.starNoticePopupController.Init(id);
        }

        /// <summary>
        /// Turns on the first starNumber sprites and turns off the rest. For example, 2 with three
        /// sprites shows the first two. A count outside 0 to Length leaves every sprite unchanged.
        /// </summary>
        private void ShowStars(int starNumber)
        {
            if (starNumber >= 0 && starNumber <= starSprites.Length)
            {
                for (int i = 0; i < starNumber; ++i)
                {
                    starSprites[i].gameObject.SetActive(true);
                }

                for (int i = starNumber; i < starSprites.Length; ++i)
                {
                    starSprites[i].gameObject.SetActive(false);
                }
            }
        }

        private void CheckNewUnlock()
        {
            // Only a reachable map with zero stars is passed to UIRootController to be shown as
            // the selected map.
            if (starNumber == 0)
            {
                SingletonMonoBehaviour<UIRootController>.Instance.ShowSelectedMap(transform);
            }
        }

        /// <summary>
        /// Runs in the editor while the object is selected and keeps the debug label at the
        /// one-based map number.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            mapno.text = (id + 1).ToString();
        }
    }
}
