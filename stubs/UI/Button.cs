// Stand-in for Unity UI's Button: a click on its object invokes onClick while it is enabled and interactable.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        private void OnClick()
        {
            if (enabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }
}
