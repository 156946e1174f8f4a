using UnityEngine;

namespace WorldMap
{
    /// <summary>
    /// A group of ToggleMemberController children, of which one is selected at a time.
    /// </summary>
    public class ToggleGroupController : GroupController
    {
        /// <summary>
        /// Collects the direct children that carry a ToggleMemberController, in child order.
        /// </summary>
        [ContextMenu("AddMember")]
        public void AddMember()
        {
            listMemebers.Clear();
            foreach (Transform child in transform)
            {
                if (child.GetComponent<ToggleMemberController>())
                {
                    listMemebers.Add(child.gameObject);
                }
            }
        }

        public void SelectedMember(int index)
        {
            listMemebers[index].GetComponent<ToggleMemberController>().Selected();
        }
    }
}
