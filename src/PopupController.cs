using UnityEngine;

/// <summary>
/// Base of the uGUI popups. While open, a tap released in a later frame than the opening one
/// reaches OnClickOutside.
/// </summary>
public class PopupController : MonoBehaviour
{
    public bool isOpen;
    int openFrame;

    public virtual void Open()
    {
        isOpen = true;
        openFrame = Time.frameCount;
    }

    public virtual void Close()
    {
        isOpen = false;
    }

    public void Toggle()
    {
        if (isOpen)
        {
            Close();
        }
        else
        {
            Open();
        }
    }

    public virtual void Update()
    {
        if (isOpen && Time.frameCount > openFrame && Input.GetMouseButtonUp(0))
        {
            OnClickOutside();
        }
    }

    protected virtual void OnClickOutside()
    {
    }
}
