/*
 * Popup that shows and hides by toggling its GameObject after the base handling. Clicking outside
 * or No closes it, and Yes quits the application, which Unity ignores in the editor.
 */
using UnityEngine;

public class QuitGamePopupController : PopupController
{
    public override void Close()
    {
        base.Close();
        gameObject.SetActive(false);
    }

    public override void Open()
    {
        base.Open();
        gameObject.SetActive(true);
    }

    protected override void OnClickOutside()
    {
        base.OnClickOutside();
        Close();
    }

    public void OnClickNoButton()
    {
        Close();
    }

    public void OnClickYesButton()
    {
        Debug.Log("Quit");
        Application.Quit();

    }
}
