/*
 * Builds the shop's list of purchase slots from the scene and fills each one. The template slot is
 * used as the first entry and cloned once for each further sprite name. Each slot then gets its
 * position, type, item id and sprite name through ShopItemController.Init. Start must generate the
 * slots before LoadValue runs, because LoadValue indexes the slot list by position, and Reload
 * refreshes only purchase state.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WorldMap
{
    [RequireComponent(typeof(UIGrid))]
    public class GridShopItemController : SingletonMonoBehaviour<GridShopItemController>
    {
        private UIGrid grid;
        [SerializeField]
        private ShopItemController shopItemController;
        /// <summary>
        /// Sprite names set the slot count; shopItemsType and itemsId are read at the same
        /// positions, so each must be at least this long.
        /// </summary>
        [SerializeField]
        private string[] itemsSpriteName;
        [SerializeField]
        private ShopItemType[] shopItemsType;
        [SerializeField]
        private int[] itemsId;
        [SerializeField]
        private List<ShopItemController> listItems = new List<ShopItemController>();

        void Start()
        {
            grid = GetComponent<UIGrid>();
            // Slots must exist before LoadValue indexes them.
            GenerateSlot();
            LoadValue();
        }

        private void GenerateSlot()
        {
            listItems.Add(shopItemController);
            // Starts at 1 because the template itself is slot 0; with three sprite names, two
            // clones are made.
            for (int i = 1; i < itemsSpriteName.Length; i++)
            {
                GameObject go = Instantiate<GameObject>(shopItemController.gameObject);
                listItems.Add(go.GetComponent<ShopItemController>());
                // Clones go under the template's parent, so they sit beside it in the same layout.
                go.transform.parent = shopItemController.transform.parent;
                go.transform.localScale = shopItemController.transform.localScale;
            }

            // The grid is switched on only after every clone has been parented.
            grid.enabled = true;
        }

        public void LoadValue()
        {
            for (int i = 0; i < itemsSpriteName.Length; i++)
            {
                // Passes i as the slot id; ShopItemController later casts that id to its Item enum
                // when buying, so the array order decides which purchase each slot triggers.
                listItems[i].Init(i, shopItemsType[i], itemsId[i], itemsSpriteName[i]);
            }
        }

        public void Reload()
        {
            for (int i = 0; i < itemsSpriteName.Length; i++)
            {
                // Only purchase state is refreshed here; sprite, name and layout keep what Init
                // set.
                listItems[i].Reload();
            }
        }

    }
}
