using UnityEngine;
using WorldMap;

namespace WorldMap
{
    [ExecuteInEditMode]
    public class LevelMapChoiceButtonController : MonoBehaviour
    {
        [SerializeField]
        private int level;
    }
}
