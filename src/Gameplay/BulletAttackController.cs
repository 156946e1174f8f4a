using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// For bullets that stay and hurt (timeAttack above zero): area damage every step while the
    /// attack lasts, with its effect.
    /// </summary>
    public class BulletAttackController : MonoBehaviour
    {
        [SerializeField] private UnityAnimation attackAnimation;

        private BulletController bulletController;

        private void Awake()
        {
            bulletController = GetComponent<BulletController>();
        }

        public void StartAttack()
        {
            bulletController.StartDamageAoeInUpdate();
            if (attackAnimation)
            {
                attackAnimation.Play();
            }
        }

        /// <summary>
        /// Ends the effect a little before StopAttack ends the damage (BulletController.timeBeforeStop).
        /// </summary>
        public void AnimationStopAttack()
        {
            if (attackAnimation)
            {
                attackAnimation.Stop();
            }
        }

        public void StopAttack()
        {
            bulletController.StopDamageAoeInUpdate();
            bulletController.ReturnPool();
        }
    }
}
