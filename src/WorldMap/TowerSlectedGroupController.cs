using System.Collections.Generic;
using UnityEngine;

namespace WorldMap
{
    /// <summary>
    /// The slots of the towers chosen for the battle; listMemebers holds the 8 slot objects in slot
    /// order.
    /// </summary>
    public class TowerSlectedGroupController : GroupController
    {
        /// <summary>
        /// The ids of the filled slots in slot order; the battle reads it by slot index.
        /// </summary>
        public List<int> towersIdSelected = new List<int>();

        private void Awake()
        {
            for (int i = 0; i < listMemebers.Count; ++i)
            {
                listMemebers[i].GetComponent<TowerSelectedButtonController>().id = i;
            }
        }

        /// <summary>
        /// Polled every frame like the hint text, so the start button also follows a choice that
        /// was complete before the popup reopened.
        /// </summary>
        private void Update()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.EnableStartButton(FullSlot() && SingletonMonoBehaviour<MapLevelGroupManager>.Instance.specialWeaponSelectedButtonController.GetSelectedStatus());
        }

        public bool FullSlot()
        {
            return towersIdSelected.Count == listMemebers.Count;
        }

        /// <summary>
        /// The first free slot takes the tower; slot stays null only when every slot is full.
        /// </summary>
        public void SelectTower(int towerId, Transform iconClone, Transform priceClone, bool isAir, Transform button, out TowerSelectedButtonController slot)
        {
            foreach (GameObject member in listMemebers)
            {
                slot = member.GetComponent<TowerSelectedButtonController>();
                if (slot.IsFree)
                {
                    slot.Take(towerId, iconClone, priceClone, isAir, button.GetComponent<SelectTowerButtonController>());
                    UpdateList();
                    return;
                }
            }

            slot = null;
        }

        internal void UpdateList()
        {
            towersIdSelected.Clear();
            foreach (GameObject member in listMemebers)
            {
                TowerSelectedButtonController slot = member.GetComponent<TowerSelectedButtonController>();
                if (!slot.IsFree)
                {
                    towersIdSelected.Add(slot.towerId);
                }
            }
        }
    }
}
