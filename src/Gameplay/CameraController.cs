using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
    /// <summary>
    /// DOTween camera shake; isShaking stays true until the tween ends.
    /// </summary>
    public class CameraController : SingletonMonoBehaviour<CameraController>
    {
        [HideInInspector] public bool isShaking;

        public bool snapping = false;                      

        public float duration = 1f;

        public Vector3 streng = Vector3.one;

        public int vibro = 10;
        public float randomness = 90f;

        [ContextMenu("Shake")]
        public void Shake() 
        {
            // A shake still running is completed first, so the camera is back in place before the
            // new one starts from there.
            transform.DOKill(true);
            isShaking = true;
            transform.DOShakePosition(duration, streng, vibro, randomness, snapping).OnComplete(EndShake);
        }

        public void ShakeBig()
        {
            transform.DOKill(true);
            isShaking = true;
            // Lasts 2 seconds at twice the usual strength, whatever duration is set to.
            transform.DOShakePosition(2 , 2 * streng, vibro, randomness, snapping).OnComplete(EndShake);
        }

        void EndShake()
        {
            isShaking = false;
        }
    }
}
