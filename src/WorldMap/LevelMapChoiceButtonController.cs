/*
 * Difficulty choice button in the map level popup. A click passes its serialized level index (0
 * Normal, 1 Hard, 2 Nightmare, per SetLevel) to the popup and marks itself selected through
 * ToggleMemberController. Selected draws it opaque; UnSelected draws it at half alpha.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    [ExecuteInEditMode]
    public class LevelMapChoiceButtonController : MonoBehaviour, IToggle
    {
        [SerializeField]
        private int level;

        public void OnClick()
        {
            SingletonMonoBehaviour<UIRootController>.Instance.mapLevelPopupController.SetLevel(level);
            GetComponent<ToggleMemberController>().Selected();
        }

        public void Selected()
        {
            GetComponent<UISprite>().color = Color.white;
        }

        public void UnSelected()
        {
            GetComponent<UISprite>().color = new Color(1, 1, 1, .5f);
        }
    }
}
