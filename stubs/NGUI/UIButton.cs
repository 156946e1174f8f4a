// Stand-in for NGUI's UIButton: a click on its object invokes onClick while the button is enabled.
using UnityEngine;
using UnityEngine.Events;

public class UIButton : MonoBehaviour
{
    public UnityEvent onClick = new UnityEvent();

    private void OnClick()
    {
        if (enabled)
        {
            onClick.Invoke();
        }
    }
}
