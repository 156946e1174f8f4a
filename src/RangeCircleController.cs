using UnityEngine;

/// <summary>
/// Range circle sprite; Size is the radius in world units.
/// </summary>
public class RangeCircleController : MonoBehaviour
{
    public float Size
    {
        set
        {
            float scale = 2 * value / GetComponent<SpriteRenderer>().sprite.bounds.size.x;
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
