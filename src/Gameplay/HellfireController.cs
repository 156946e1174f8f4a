using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Hellfire display on a tower's child: the ready sign, or the running effect.
    /// </summary>
    public class HellfireController : MonoBehaviour
    {
        [SerializeField] GameObject ready;
        [SerializeField] GameObject running;

        public void CanHellFire()
        {
            Show(true, false);
        }

        public void RunHellFire()
        {
            Show(false, true);
        }

        public void Stop()
        {
            Show(false, false);
        }

        void Show(bool isReady, bool isRunning)
        {
            gameObject.SetActive(isReady || isRunning);
            ready.SetActive(isReady);
            running.SetActive(isRunning);
        }
    }
}
