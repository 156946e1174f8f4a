/*
 * Base scroll list of wiki item buttons. The list is built lazily on first Enable. The template
 * button is index 0 and clones fill the rest, with the count coming from GetItemsCount in a
 * subclass. The item button type keeps itemSelectedId up to date, and Enable reselects that item
 * shortly after the list becomes visible.
 */
namespace WorldMap
{
    using System.Collections.Generic;
    using UnityEngine;

    public class WikiScrollView : MonoBehaviour
    {
        /// <summary>
        /// Written by item buttons when they are selected, and read back in SelectedDefault as an
        /// index into itemButtons.
        /// </summary>
        public int itemSelectedId;
        [SerializeField]
        protected WikiItemButton item0;
        [SerializeField]
        protected GameObject contend;
        protected List<WikiItemButton> itemButtons = new List<WikiItemButton>();
        private int itemsCount;
        private bool isGenerateItems = false;
        public virtual void Init()
        {
            itemSelectedId = 0;
            // Moves the content object back to the world origin; this sets the world position, not
            // the local one.
            contend.transform.position = Vector3.zero;
        }

        [ContextMenu("GenerateItemsButton")]
        public void GenerateItemsButton()
        {
            // The template is always initialised as index 0, even when GetItemsCount returns 0 or
            // 1.
            item0.Init(0);
            itemButtons.Add(item0);
            itemsCount = GetItemsCount();
            for (int i = 1; i < itemsCount; i++)
            {
                GameObject go = Instantiate(item0.gameObject);
                // Clones are parented beside the template and copy its local scale.
                go.transform.parent = item0.transform.parent;
                go.transform.localScale = item0.transform.localScale;
                WikiItemButton itemButton = go.GetComponent<WikiItemButton>();
                itemButton.Init(i);
                itemButtons.Add(itemButton);
                // Every clone starts faded; the default selection later highlights one button.
                itemButton.UnSelected();
            }
            // Runs once all buttons exist, so the toggle group can register them together.
            contend.GetComponent<ToggleGroupController>().AddMember();
            // Guards Enable so the list is built only once.
            isGenerateItems = true;
        }

        public virtual void Enable()
        {
            if (!isGenerateItems)
            {
                GenerateItemsButton();
            }
            // The object is activated before Invoke is scheduled.
            gameObject.SetActive(true);
            // Defers the default selection by one frame's duration rather than running it at once.
            Invoke("SelectedDefault", Time.deltaTime);
        }

        private void SelectedDefault()
        {
            // Clicks the remembered item, so reopening the view restores the last selection (0
            // after Init).
            itemButtons[itemSelectedId].DefaultSelected();
        }

        public virtual void Disable()
        {
            gameObject.SetActive(false);
        }

        protected virtual int GetItemsCount()
        {
            // With the base count of 0, the loop makes no clones and only the template exists.
            return 0;
        }
    }
}
