using UnityEngine;

namespace WorldMap
{
    /// <summary>
    /// Sits beside an IToggle, as a child of its ToggleGroupController.
    /// </summary>
    public class ToggleMemberController : MonoBehaviour
    {
        public void Selected()
        {
            // The others are unselected first, so what they undo cannot override the selection.
            foreach (GameObject member in transform.parent.GetComponent<ToggleGroupController>().listMemebers)
            {
                if (member != gameObject)
                {
                    member.GetComponent<IToggle>().UnSelected();
                }
            }

            GetComponent<IToggle>().Selected();
        }
    }
}
