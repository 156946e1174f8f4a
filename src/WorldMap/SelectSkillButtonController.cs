/*
 * Component whose Start and Update are empty, so it has no behaviour of its own.
 */
using UnityEngine;
using WorldMap;

namespace WorldMap
{
    public class SelectSkillButtonController : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
