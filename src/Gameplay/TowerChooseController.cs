using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// A slot of the tower bar: shows the tower's icon and price; a click starts buying it.
    /// </summary>
    public class TowerChooseController : ButtonController
    {
        [SerializeField] Image icon;
        [SerializeField] Text priceText;
        int towerId;

        public void Init(int towerId)
        {
            this.towerId = towerId;
            icon.sprite = ListTowerIconController.Current.listIconSprite[towerId];
            priceText.text = Parameter.TowerParameter.Instance.GetPrice(towerId, 0).ToString();
        }

        public override void OnClick()
        {
            base.OnClick();
            if (GameData.Instance.IsBuying)
            {
                return;
            }

            GameData.Instance.IsBuying = true;
            SpawnTower.Current.Get(towerId, 0).GetComponent<BuyTower>().id = towerId;
        }
    }
}
