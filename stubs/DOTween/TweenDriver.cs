// Stand-in for DOTween's hidden updater object: calls DOTween.Update once a frame.
using UnityEngine;

namespace DG.Tweening
{
    public class TweenDriver : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
