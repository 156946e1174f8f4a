/*
 * Holds the world map's buttons and can move the scroll content horizontally to the button of
 * lastMapId. ViewSmartMapPos takes that button's world x, caps it at Xmin and keeps the content's
 * y and z. A context menu command fills the button list from the children.
 */
using UnityEngine;

namespace WorldMap
{
    public class MapScrollViewController : MonoBehaviour
    {
        [SerializeField]
        private int lastMapId;

        private float Xmin;

        [SerializeField]
        private GameObject content;

        public MapButtonController[] listMapButton;

        private void Start()
        {
        }

        private void ViewSmartMapPos()
        {
            float mapX = listMapButton[lastMapId].transform.position.x;
            float viewX = mapX;

            // Example: a button at x 12 with Xmin 8 moves the content to 8, while a button at x 5
            // moves it to 5.
            if (mapX > Xmin)
            {
                viewX = Xmin;
            }
            Debug.Log(lastMapId);
            Debug.Log(viewX);
            content.transform.position = new Vector3(viewX, content.transform.position.y, content.transform.position.z);
        }

        [ContextMenu("SetListMapButton")]
        private void SetListMapButton()
        {
            listMapButton = GetComponentsInChildren<MapButtonController>();
        }
    }
}
