/*
 * Credits popup: opens and closes through the base and BasicOpen or BasicClose, plays the close
 * sound on closing, and closes when clicked.
 */
namespace WorldMap
{
    public class CreditPopupController : NGUIPopupController
    {
        public override void Open()
        {
            base.Open();
            BasicOpen();
        }

        public override void Close()
        {
            base.Close();
            UISoundManager.Instance.PlayClose();
            BasicClose();
        }

        public override void OnClick()
        {
            base.OnClick();
            Close();
        }
    }
}
