using UnityEngine;

/// <summary>
/// Base of the NGUI popups. Open and Close only keep isOpen; subclasses show or hide the object,
/// e.g. through BasicOpen and BasicClose.
/// </summary>
public class NGUIPopupController : MonoBehaviour
{
    public bool isOpen;

    public virtual void Open()
    {
        isOpen = true;
    }

    public virtual void Close()
    {
        isOpen = false;
    }

    /// <summary>
    /// A click on the popup's own backdrop; subclasses close.
    /// </summary>
    public virtual void OnClick()
    {
    }

    public void BasicOpen()
    {
        gameObject.SetActive(true);
    }

    public void BasicClose()
    {
        gameObject.SetActive(false);
    }
}
