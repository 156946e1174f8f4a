using UnityEngine;

public class GeneralPopupController : NGUIPopupController
{
    public UILabel tittle;
    public UILabel content;

    private void Start()
    {
        // Shows a fixed sample text as soon as the popup starts, unless a Show came first.
        if (!isOpen)
        {
            Show("test", "dong tren \n dong duoi");
        }
    }

    /// <summary>
    /// Fills both labels, then opens the popup.
    /// </summary>
    public void Show(string tittle, string content)
    {
        this.tittle.text = tittle;
        this.content.text = content;
        Open();
    }

    public override void Open()
    {
        base.Open();

        gameObject.SetActive(true);
    }

    public override void Close()
    {
        base.Close();

        gameObject.SetActive(false);
    }
}
