using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The test UI group, shown only when TestConfig.UiTest is set.
    /// </summary>
    public class UITestGroup : MonoBehaviour
    {
    }
}
