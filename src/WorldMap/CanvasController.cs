/*
 * Exposes the most recently awakened instance through the static Current property, which is set in
 * Awake.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class CanvasController : MonoBehaviour
    {
        public static CanvasController Current { get; set; }

        private void Awake()
        {
            Current = this;
        }
    }
}
