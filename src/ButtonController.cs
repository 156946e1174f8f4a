using UnityEngine;

/// <summary>
/// Base of the NGUI buttons: NGUI sends OnClick to the clicked object; subclasses add what the
/// click does.
/// </summary>
public class ButtonController : MonoBehaviour
{
    public virtual void OnClick()
    {
    }
}
