/*
 * Moves a bullet toward its target in one of four modes and tells BulletController when it
 * arrives. StartMove copies target, speed and range from BulletController. Update then steps the
 * bullet each frame for three modes, while MoveToPositionAndExplosion runs a single DOTween move
 * instead. Every mode that arrives goes through OnMoveComplete, which re-enables the collider and
 * calls BulletController.OnMoveToPosition. The straight and fixed-point modes can also return the
 * bullet to the pool once it has flown its range.
 */
using UnityEngine;
using MyTween;
using DG.Tweening;

namespace Gameplay
{
    [ RequireComponent(typeof(BulletController))]
    [ RequireComponent(typeof(BulletSoundController))]
    public class BulletMoveController : MonoBehaviour 
    {
        public enum MoveType
        {
            MoveToPosition,
            MoveFolowTarget,
            MoveToMaxRange,
            MoveToPositionAndExplosion
        }

        // inspector
        [SerializeField] MoveType moveType;
        [SerializeField] bool lookAtTarget = true;

        [SerializeField] float lookAtVelocity = 2f;

        // private 
        float speed;
        float distance;
        float range;
        Transform target;
        
        BulletController bulletController;
        BulletSoundController bulletSoundController;
        Vector3 targetStartPos;
        Vector3 targetLastPos;

        bool active = false;

        public void Awake() 
        {
            bulletController  = GetComponent<BulletController>();
            bulletSoundController = GetComponent<BulletSoundController>();
        }

        #region private

        void Update() 
        {
            if(!gameObject.activeSelf) {
                return;
            }

            if(active) {
                // MoveToPositionAndExplosion has no case here because its tween moves the bullet.
                switch(moveType) {
                    case MoveType.MoveToPosition:
                        UpdateBulletMoveToPosition();
                        break;
                    case MoveType.MoveFolowTarget:
                        UpdateBulletMoveFolowTarget();
                        break;
                    case MoveType.MoveToMaxRange:
                        UpdateBulletMoveToStraight();
                        break;
                }
            }
        }

        #endregion
        
        #region public

        /// <summary>
        /// set property to start move
        /// </summary>
        public void StartMove()
        {
            // Requires BulletController.Init to have set a target. The start position is kept for
            // MoveToPosition, which flies to where the target was rather than where it goes.
            target = bulletController.target.transform;
            targetLastPos = target.position;
            speed = bulletController.speed;
            distance = 0;
            range = bulletController.range;

            active = true;
            
            // look at target
            if(lookAtTarget) {
                MyTween.MyTween.MyTweenLookAtDirect2D(transform, target.position);
            }
            
            targetStartPos = target.transform.position;
            if(moveType == MoveType.MoveToPositionAndExplosion) {
                MoveToPositionAndExplosion();
            }
            bulletSoundController.PlayAttackEfx();
        }

        public void StartMove(float startRotation)
        {
            this.transform.eulerAngles += new Vector3(0, 0, startRotation);
            StartMove();
        }

        void MoveToPositionAndExplosion()
        {
            this.transform.DOKill();

            // The duration keeps the tween at bullet speed; e.g. distance 4 at speed 8 gives 0.5
            // s.
            float time = Vector2.Distance(targetStartPos, this.transform.position) / speed;
            this.transform.DOMove(target.transform.position, time, false).SetEase(Ease.Linear).OnComplete(OnMoveComplete);
        }

        void MoveFolowTarget()
        {
            
        }

        void UpdateBulletMoveFolowTarget()
        {
            if(target != null && target.gameObject.activeSelf) {
                targetLastPos = target.position;
            } else if(targetLastPos == Vector3.zero){
                OnMoveComplete();
            }

            MyTween.MyTween.MyTweenLookAtDirect2D(transform, targetLastPos);
            transform.Translate(Vector3.down * Time.deltaTime * speed);
            // The arrival radius is 0.3 scaled by timeScale, compared squared. E.g. timeScale 2
            // gives radius 0.6 and threshold 0.36, matching the larger per-frame steps that a
            // scaled deltaTime produces.
            if(0.3f * Time.timeScale * (0.3f * Time.timeScale)  > (this.transform.position - targetLastPos).sqrMagnitude) {
                OnMoveComplete();
            }
        }

        void UpdateBulletMoveToStraight()
        {
            this.transform.Translate(Vector3.down * Time.deltaTime * speed);
            UpdateRemoveWhenTargetOutOfRange();
        }
        void UpdateRemoveWhenTargetOutOfRange()
        {
            this.distance += Time.deltaTime * speed;
            if(this.distance > this.bulletController.range) {
                this.bulletController.ReturnPool();
            }
        }
        void UpdateBulletMoveToPosition()
        {
            this.transform.Translate(Vector3.down * Time.deltaTime * speed);
            this.distance += Time.deltaTime * speed;

            LookAtPos(this.targetStartPos, lookAtVelocity);
            // 0.09 is 0.3 squared, the same radius the follow mode uses at normal speed.
            if(0.09f   > (this.transform.position - targetStartPos).sqrMagnitude) {
                OnMoveComplete();
            } else if(this.distance > this.range) {
                // A bullet that circles the point without reaching it goes back once it has
                // flown its range.
                this.bulletController.ReturnPool();
            }
        }

        void OnMoveComplete()
        {
            // Restores the collider that BulletController.Awake turns off for bullets that damage
            // on init.
            if(this.gameObject.GetComponent<Collider2D>()){
                this.gameObject.GetComponent<Collider2D>().enabled = true;
            }
            this.bulletController.OnMoveToPosition();
            this.transform.DOKill();
        }

        void LookAtPos(Vector3 posToLook, float speed = 3.1254f)
        {
            var dir = posToLook - this.transform.position;
            // Adding 90 degrees turns the local down axis onto dir. E.g. a target straight right
            // (0 degrees) gives a 90 degree rotation, which carries local down to +X, so Translate
            // along Vector3.down flies toward it.
            var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + 90f;
            Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
            // Slerp by deltaTime times speed turns only part of the way each frame, so the bullet
            // curves toward the point.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, q, Time.deltaTime * speed);
        }

        #endregion

        public void OnDisable()
        {
            // Clearing tweens and travelled distance here readies a deactivated bullet for reuse
            // from the pool.
            this.transform.DOKill();
            distance = 0;
        }
    }
}
