/*
 * One tower in the tower picker of the map level popup. Init reads the tower's price and
 * air-attack flag and sets Locked or Normal from its unlock status. It then restores a selection
 * remembered in PlayerPrefs by replaying a click. A click on a Normal tower with a free slot
 * clones its icon and price into the selected-tower group, saves the slot id, dims the button and
 * plays a press effect. A click on a Selected tower makes its slot leave, and a click on a Locked
 * tower opens the confirm-shop popup.
 */
using UnityEngine;
using WorldMap;
using DG.Tweening;

namespace WorldMap
{
    public class SelectTowerButtonController : ButtonController
    {
        /// <summary>
        /// Saved in PlayerPrefs to mean the tower holds no slot.
        /// </summary>
        private const int UnSelectValue = -1;
        /// <summary>
        /// The button id is appended to form a per-tower key that holds the slot id it last
        /// occupied.
        /// </summary>
        private const string KEY_AUTO_SELECT_TOWER = "KEY_AUTO_SELECT_TOWER"; 

        public Status status;
        public int id;
        public int towerId;

        [SerializeField]
        private UISprite towerIcon;

        [SerializeField]
        private UISprite lockIcon;

        [SerializeField]
        private UISprite airIcon;

        [SerializeField]
        private UILabel towerPrice;
        
        [SerializeField]
        private GameObject tutObj;

        private UISprite image;

        private bool locked;
        private bool hasFreeSlot;
        private bool isSelected;
        private bool isAttackAir;

        [HideInInspector]
        public TowerSelectedButtonController slotSelected;

        private Color normalColor = Color.white;
        private Color selectedColor = new Color(1, 1, 1, .3f);

        private float deltaTime = 0.3f;

        private void Awake()
        {
            image = GetComponent<UISprite>();
        }

        /// <summary>
        /// Only locked towers are re-checked, so a newly unlocked tower turns Normal and a selected
        /// one keeps its state.
        /// </summary>
        internal void Reload()
        {
            if (status == Status.Locked)
            {
                UpdateStatus();
            }
        }

        private void UnSelect()
        {
            status = Status.Normal;
            View();
            isSelected = false;
            slotSelected = null;
        }

        public override void OnClick()
        {
            base.OnClick();

            // isSelected stays true from the moment the tower is sent until OnMoveComplete or
            // OnReturnComplete. Clicks during the move are therefore ignored, and the Selected
            // case below runs only after the move has finished.
            if (isSelected)
            {
                return;
            }

            switch (status)
            {
                case Status.Normal:

                    hasFreeSlot = !SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.FullSlot();

                    // With a full group, the tower stays Normal and the click does nothing.
                    if (hasFreeSlot)
                    {
                        status = Status.Selected;
                        MoveToSelected();
                        isSelected = true;
                        View();
                    }

                    break;

                case Status.Selected:
                    // Uses the slot that MoveToSelected received through its out parameter.
                    slotSelected.Leave();
                    break;

                case Status.Locked:
                    SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.confirmOpenShopPoppupController.Open();
                    break;
            }
        }

        /// <summary>
        /// id and towerId both take the button's index from SelectTowerGroupController. Price and
        /// air flag come from the level 0 parameters. AutoSelect runs after UpdateStatus, so a
        /// replayed click sees the real status, and a tower that is still locked goes to the Locked
        /// case.
        /// </summary>
        public void Init(int towerId)
        {
            id = towerId;
            this.towerId = towerId;
            towerIcon.gameObject.SetActive(true);
            towerPrice.gameObject.SetActive(true);
            
            Parameter.Tower param = Parameter.TowerParameter.Instance.GetTowerParameter(towerId, 0);
            isAttackAir = param.isAirAttack;
            int price = param.price;
            towerPrice.text = price.ToString();
            airIcon.gameObject.SetActive(isAttackAir);
            UpdateStatus();
            AutoSelect();
        }

        /// <summary>
        /// Editor-only setup from the context menu. It sets both ids and the icon sprite
        /// tower_icon_ plus the id (for example tower_icon_4), then resizes the icon to its native
        /// size.
        /// </summary>
        public void InitEditor(int towerId)
        {
            id = towerId;
            this.towerId = towerId;

            towerIcon.spriteName = "tower_icon_" + towerId;
            NGUITools.SetNativeSize(towerIcon);
        }

        /// <summary>
        /// Overwrites status with either Locked or Normal, which would drop a Selected state.
        /// Reload only calls this for locked towers.
        /// </summary>
        private void UpdateStatus()
        {
            locked = !Middle.MiddleDelivery.Instance.GetUnlockTowerStatus(towerId);

            if (Singleton<TestConfig>.Instance.UnlockAllTowers)
            {
                locked = false;
            }

            if (locked)
            {
                status = Status.Locked;
            }
            else
            {
                status = Status.Normal;
            }

            View();
        }

        /// <summary>
        /// Forgets the remembered slot so the next Init does not auto-select this tower. It does
        /// not change status or view.
        /// </summary>
        internal void MoveBack()
        {
            PlayerPrefs.SetInt(KEY_AUTO_SELECT_TOWER + id, UnSelectValue);
        }

        public void Unlock()
        {
            if (status == Status.Locked)
            {
                status = Status.Normal;
                View();
            }
        }

        private void View()
        {
            switch (status)
            {
                case Status.Normal:
                    NormalView();
                    break;

                case Status.Selected:
                    SelectedView();
                    break;

                case Status.Locked:
                    LockedView();
                    break;
            }
        }

        /// <summary>
        /// The clones are made first so SelectTower can take them. Once it returns, each clone gets
        /// its original's world position and scale, so it starts where the button is. The returned
        /// slot id is saved for AutoSelect.
        /// </summary>
        private void MoveToSelected()
        {
            Transform cloneTowerIcon = Instantiate(towerIcon.transform);
            Transform cloneTowerPrice = Instantiate(towerPrice.transform);
            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.SelectTower(towerId, cloneTowerIcon, cloneTowerPrice, isAttackAir, transform, out slotSelected);
            cloneTowerIcon.position = towerIcon.transform.position;
            cloneTowerPrice.position = towerPrice.transform.position;
            cloneTowerIcon.localScale = towerIcon.transform.localScale;
            cloneTowerPrice.localScale = towerPrice.transform.localScale;
            PlayerPrefs.SetInt(KEY_AUTO_SELECT_TOWER + id, slotSelected.id);
            ButtonEffectInOut();
        }

        private void NormalView()
        {
            lockIcon.gameObject.SetActive(false);
            towerIcon.color = normalColor;
            airIcon.color = normalColor;
            towerPrice.color = normalColor;
            tutObj.SetActive(true);
        }

        private void SelectedView()
        {
            lockIcon.gameObject.SetActive(false);
            towerIcon.color = selectedColor;
            airIcon.color = selectedColor;
            towerPrice.color = selectedColor;
            tutObj.SetActive(false);
        }

        /// <summary>
        /// Reuses the selected look (dimmed labels, tutorial object hidden), then shows the lock
        /// and turns the tower icon black.
        /// </summary>
        private void LockedView()
        {
            SelectedView();
            lockIcon.gameObject.SetActive(true);
            towerIcon.color = Color.black;
        }

        public enum Status
        {
            Normal,
            Selected,
            Locked
        }

        /// <summary>
        /// A saved slot id of 0 or more replays OnClick after idCell × 0.15 s, so towers refill
        /// their slots one after another: slot 0 at once, slot 3 after 0.45 s. Any negative value,
        /// including the default -1, leaves the tower unselected.
        /// </summary>
        private void AutoSelect()
        {
            int idCell = PlayerPrefs.GetInt(KEY_AUTO_SELECT_TOWER + id, UnSelectValue);

            if (idCell >= 0)
            {
                float deltaTime = 0.15f;
                float time = idCell * deltaTime;
                Invoke("OnClick", time);
            }
            else
            {
                isSelected = false;
            }
        }
        
        /// <summary>
        /// Clears only isSelected and leaves status Selected, so the next click reaches the
        /// Selected case and leaves the slot.
        /// </summary>
        public void OnMoveComplete()
        {
            isSelected = false;
        }

        /// <summary>
        /// Restores the Normal look and kills any running tweens on the button before the pop
        /// effect, so the scale tweens do not overlap.
        /// </summary>
        public void OnReturnComplete()
        {
            isSelected = false;
            status = Status.Normal;
            NormalView();
            transform.DOKill();
            ButtonEffectOutIn();
        }

        /// <summary>
        /// Scales up to 1.2 and back to 1 in 0.1 s each. ButtonEffectInOut dips to 0.8 instead.
        /// </summary>
        private void ButtonEffectOutIn()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOScale(1.2f, 0.1f));
            sequence.Append(transform.DOScale(1f, 0.1f));
        }

        private void ButtonEffectInOut()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOScale(0.8f, 0.1f));
            sequence.Append(transform.DOScale(1f, 0.1f));
        }
    }
}
