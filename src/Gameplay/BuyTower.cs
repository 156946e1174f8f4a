using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// On a level-0 tower being bought (TowerController disabled): the next tap places it there
    /// and starts the build if the money suffices, else the tower goes back to the pool.
    /// </summary>
    public class BuyTower : MonoBehaviour
    {
        public int id;

        void Update()
        {
            // Pausing or the end of the battle cancels the purchase.
            if (GameData.Instance.IsPause || GameData.Instance.IsGameOver)
            {
                SpawnTower.Current.Push(GetComponent<TowerController>(), id, 0);
                GameData.Instance.IsBuying = false;
                return;
            }
            if (!Input.GetMouseButtonUp(0))
            {
                return;
            }

            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = new Vector3(point.x, point.y, 0);
            TowerController towerController = GetComponent<TowerController>();
            TowerSoundController towerSoundController = GetComponent<TowerSoundController>();

            if (GameData.Instance.Money >= Parameter.TowerParameter.Instance.GetPrice(id, 0))
            {
                enabled = false;
                towerController.enabled = true;
                towerController.StartBuild(id, 0);
                towerSoundController.Place();
                GameplayManager.SendEvent(KeyAnalytics.ACTI_BUY_TOWER, towerController.tower.name);
            }
            else
            {
                towerSoundController.Denied();
                SpawnTower.Current.Push(towerController, id, 0);
            }
            GameData.Instance.IsBuying = false;
        }
    }
}
