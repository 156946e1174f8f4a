/*
 * Fills the tower choice slots with the tower ids selected in GameData when the scene starts, slot
 * i getting id i.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class GroupChooseTowerController : MonoBehaviour
    {
        public List<TowerChooseController> lstTowerChooseController = new List<TowerChooseController>();
        List<int> towerIdsSelected = new List<int>();

        [SerializeField] bool runExecute;

        private void Start()
        {
            InitListTowerIdsSelected();
            InitListTowerChoseController();
        }

        void InitListTowerIdsSelected()
        {
            this.towerIdsSelected = GameData.Instance.towerIdsSelected;
        }

        void InitListTowerChoseController()
        {
            for(int i =0; i < lstTowerChooseController.Count; i++) {
                // Needs at least as many selected ids as slots, or the index fails.
                lstTowerChooseController[i].GetComponent<TowerChooseController>().Init(towerIdsSelected[i]);
            }
        }

        [ContextMenu("Add")]
        void Add()
        {
            // Editor menu command that rebuilds the slot list from the child objects in hierarchy
            // order.
            lstTowerChooseController.Clear();
            foreach(Transform child in this.transform) {
                lstTowerChooseController.Add(child.gameObject.GetComponent<TowerChooseController>());
            }
        }
    }
}
