using DG.Tweening;
using UnityEngine;

namespace WorldMap
{
    /// <summary>
    /// One slot of TowerSlectedGroupController. It holds the clones of the chosen tower's icon and
    /// price; a click on a filled slot gives the tower back.
    /// </summary>
    public class TowerSelectedButtonController : ButtonController
    {
        private const float moveTime = 0.3f;

        /// <summary>
        /// The slot index, set by the group.
        /// </summary>
        public int id;

        [HideInInspector]
        public int towerId;

        [SerializeField]
        private GameObject airIcon;

        private Transform icon;
        private Transform price;
        private SelectTowerButtonController selectButton;

        public bool IsFree
        {
            get
            {
                return selectButton == null;
            }
        }

        public override void OnClick()
        {
            base.OnClick();
            if (!IsFree)
            {
                Leave();
            }
        }

        /// <summary>
        /// The clones move by the offset from the button to this slot, so they keep their layout.
        /// </summary>
        internal void Take(int towerId, Transform icon, Transform price, bool isAir, SelectTowerButtonController selectButton)
        {
            this.towerId = towerId;
            this.icon = icon;
            this.price = price;
            this.selectButton = selectButton;
            airIcon.SetActive(isAir);
            Vector3 offset = transform.position - selectButton.transform.position;
            icon.SetParent(transform);
            price.SetParent(transform);
            icon.DOMove(icon.position + offset, moveTime);
            price.DOMove(price.position + offset, moveTime).OnComplete(selectButton.OnMoveComplete);
        }

        public void Leave()
        {
            SelectTowerButtonController button = selectButton;
            selectButton = null;
            airIcon.SetActive(false);
            icon.DOKill();
            price.DOKill();
            Destroy(icon.gameObject);
            Destroy(price.gameObject);
            SingletonMonoBehaviour<MapLevelGroupManager>.Instance.towerSlectedGroupController.UpdateList();
            button.MoveBack();
            button.OnReturnComplete();
        }
    }
}
