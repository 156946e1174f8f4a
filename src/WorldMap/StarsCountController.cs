/*
 * Shows the player's total star count on the UILabel on the same object.
 */
using UnityEngine;
namespace WorldMap
{
    public class StarsCountController : MonoBehaviour
    {
        private UILabel textStarCount;

        public void Awake()
        {
            // Caching in Awake makes the label ready before Start, which always runs later.
            textStarCount = GetComponent<UILabel>();
        }
        void Start()
        {
            textStarCount.text = Middle.MiddleDelivery.Instance.GetStarCount().ToString();
        }
    }
}
