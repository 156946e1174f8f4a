using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The enemy paths: each gate holds its lines, objects carrying a DOTweenPath.
    /// </summary>
    public class LineManager : MonoBehaviour
    {
        [System.Serializable]
        public class Gate
        {
            public List<GameObject> lines = new List<GameObject>();
        }

        public static LineManager Current { get; set; }

        public List<Gate> gates = new List<Gate>();

        void Awake()
        {
            Current = this;
        }

        public GameObject GetLine(int gate, int index)
        {
            return gates[gate].lines[index];
        }
    }
}
