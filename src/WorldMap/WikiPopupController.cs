/*
 * Popup whose Open and Close run the base popup logic first and then activate or deactivate its
 * own game object.
 */
using UnityEngine;

namespace WorldMap
{
    public class WikiPopupController : NGUIPopupController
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
    }
}
