using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Build bar: the bar's x scale follows the part of the build time left (1 down to 0).
    /// </summary>
    public class BuildTowerFilled : MonoBehaviour
    {
        [SerializeField] Transform bar;

        public void UpdateFilled(float percent)
        {
            bar.localScale = new Vector3(percent, 1, 1);
        }
    }
}
