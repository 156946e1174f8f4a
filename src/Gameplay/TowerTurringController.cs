/*
 * Rotates the gun transform around Z each frame unless the game is paused. It turns either
 * permanently, when isTurringAllTime is set, or while switched on through EnableTurring and
 * DisableTurring.
 */
using UnityEngine;

namespace Gameplay
{
    public class TowerTurringController : MonoBehaviour
    {
        public bool isTurringAllTime = false;
        public float speed = 1f;
        public Transform gun;
        private bool isEnable = false;
        // Update is called once per frame
        void Update()
        {
            if (!GameData.Instance.IsPause)
            {
                TurringAllTime();
                // If both flags are true the gun turns twice in one frame, so it rotates at double
                // speed.
                TurringWhenEnable();
            }
        }

        void TurringWhenEnable()
        {
            if (isEnable)
                Turring();
        }

        void TurringAllTime()
        {
            if (isTurringAllTime)
                Turring();
        }

        void Turring()
        {
            // Speed is degrees added per frame rather than per second, so the turn rate follows
            // the frame rate; zero or negative speed gives no rotation.
            if (gameObject.activeSelf && speed > 0)
                gun.eulerAngles += new Vector3(0, 0, speed);

        }

        public void EnableTurring()
        {
            if (isEnable == false)
                isEnable = true;
        }

        public void DisableTurring()
        {
            if (isEnable == true)
                isEnable = false;
        }
    }
}
