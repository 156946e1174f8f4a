/*
 * Fires bullets and plays attack animations for the tower on the same object, reading targets, gun
 * and stats from TowerController. Attack raises StartAttack. With no attack animations assigned it
 * shoots at the first target; otherwise it pairs each animation slot i with targets[i]. Each shot
 * plays the start animation and sound, takes a bullet from SpawnBullet, initialises it from the
 * tower stats scaled by 1/100 and places it at a barrel. Side barrel objects are created in Awake
 * for multi-bullet towers, or on the first curved shot.
 */
using UnityEngine;

namespace Gameplay {
	[RequireComponent (typeof(TowerSoundController))] 
	[RequireComponent (typeof(TowerController))]
	public class TowerAttackController : MonoBehaviour {
		private Parameter.Tower tower;
		private TowerController towerController;
		private TowerSoundController towerSoundController;
		[SerializeField] private GameObject animationStartAttack;
		[SerializeField] private int maxNumberOfTargetCanAttack;
		[SerializeField] private bool canAttackFlyTarget = false;
		[SerializeField] private GameObject[] animationsAttack;
		[SerializeField] private bool bulletMoveCurve;
		public int numberBulletInOneTurn = 1;
		private GameObject gunBarrelRight;
		private GameObject gunBarrelLeft;
		/// <summary>
		/// Flips between 1 and -1 on each two-bullet shot: 1 picks the right barrel and -1 the
		/// left.
		/// </summary>
		private int gunBarrelUsed = 1;

		public UnityEngine.Events.UnityEvent StartAttack;
		public UnityEngine.Events.UnityEvent EndAttack;

		public void Awake(){
			towerController = GetComponent<TowerController>();
			towerSoundController = GetComponent<TowerSoundController>();

			// Barrels 0.3 either side of the gun barrel are made only for more than one bullet per
			// turn, and SetBulletPosition reads them when the count is 2.
			if(numberBulletInOneTurn > 1){
				CreateGunBarrel();
			}
		}
		
		public void Attack(){
			StartAttack.Invoke();
			// Stats are read again on every attack, so a change on TowerController applies from
			// the next shot.
			tower = towerController.tower;

			if(animationsAttack.Length == 0){
				if(bulletMoveCurve == true){
					AttackFirstTarget();
				}
				else{
					AttackFirstTarget();
					// With 3 or more bullets the extra shots are delayed 0.3 s apart, so 4 bullets
					// fire at 0, 0.3, 0.6 and 0.9 s. With exactly 2, the second shot fires at once
					// and the barrel alternation separates the pair.
					if(numberBulletInOneTurn > 1){
						if(numberBulletInOneTurn >= 3){
							for(int k = 1; k < numberBulletInOneTurn; k ++){
								Invoke("AttackFirstTarget", 0.3f * k);
							}
						}
						else if(numberBulletInOneTurn == 2){
							for(int k = 1; k < numberBulletInOneTurn; k ++){
								AttackFirstTarget();
							}
						}						
					}
					
				}
			}
			else{
				// Slot i fires only when there are more than i targets, so with 3 slots and 2
				// targets slot 2 stays idle.
				for(int i = 0; i < animationsAttack.Length; i++){
					if(towerController.targets.Count > i){
						AttackTarget(i, 0);
					}
				}
			}
		}
		
		public void StopAttack(){
			StopAnimationAttack();
		}

		public void RemoveTarget(EnemyController enemyController){
			foreach(GameObject anim in animationsAttack){
				// Clears, without stopping, any animation slot still aimed at the given enemy.
				if(null != anim && anim.GetComponent<AnimationController>().target == enemyController.gameObject){
					anim.GetComponent<AnimationController>().target = null;
				}
			}
		}

		public void StopAnimationAttack()
		{
			for(int i = 0; i < animationsAttack.Length; i++)
			{
				StopAnimationAttack(i);
			}
		}
		
		public void StopAnimationAttackImmediate(){	
			for(int i = 0; i < animationsAttack.Length; i++)
			{
				StopAnimationAttackImmediate(i);
			}
		}
		
		
		private void AttackTarget(int indexInTargets, float angle){
			PlayAnimation(indexInTargets);

			BulletController bullet = CreateABullet(indexInTargets, angle);
			if(null == bullet){
				return;
			}
			// CreateABullet has placed the bullet at the tower's position, and SetBulletPosition
			// then moves it to a barrel.
			SetBulletPosition(bullet);
		}

		/// <summary>
		/// Same as the two-argument version, except the start position set in CreateABullet is
		/// replaced by the given barrel position.
		/// </summary>
		private void AttackTarget(int indexInTargets, float angle, Vector3 postion){
			PlayAnimation(indexInTargets);

			BulletController bullet = CreateABullet(indexInTargets, angle);
			if(null == bullet){
				return;
			}
			bullet.transform.position = postion;
		}
		
		private void PlayAnimation(int indexInTargets){
			RunAnimationStartAttack();
			towerSoundController.PlayAttackEfx();
			
			if(animationsAttack.Length > 0){
				if(null != animationsAttack[indexInTargets]){
					RunAnimationAttack(indexInTargets);
				}
			}
		}

		private BulletController CreateABullet(int indexInTargets, float angle){
			if(towerController.targets.Count <= indexInTargets){
				return null;
			}

			// Bullets come from the pool keyed by this tower's id and level.
			BulletController bullet = SpawnBullet.Current.Get(tower.id, tower.level);

			bullet.transform.eulerAngles = towerController.gun.transform.eulerAngles;

			int damage = towerController.finalDamage;
			// Stats are divided by 100, so a bulletSpeed of 500 becomes 5 and an attackRangeMax of
			// 250 becomes 2.5; damage comes from finalDamage on TowerController, not from the raw
			// stats.
			float bulletSpeed = tower.bulletSpeed / 100f;
			float maxRange = tower.attackRangeMax / 100f;
			float aoe = tower.bulletAoe / 100f;
			int slowPercent = tower.slowPercent;
			int reload = tower.reload;
			bullet.Init(damage, bulletSpeed, maxRange, aoe, towerController.targets[indexInTargets], slowPercent, reload, tower.isAirAttack);
			
			bullet.transform.position = transform.position;
			bullet.gameObject.SetActive(true);
			// The rotation is copied from the gun first, then angle is passed to StartMove, and
			// curved shots pass -30 and 30.
			bullet.StartMove(angle);

			return bullet;
		}
		
		private void RunAnimationStartAttack()
		{
			if(null != animationStartAttack){
				animationStartAttack.GetComponent<UnityAnimation>().Play();
			}
		}

		private void RunAnimationAttack(int indexInTargets)
		{
			if(animationsAttack.Length > 0){
				GameObject target = towerController.targets[indexInTargets].gameObject;
				// A target already held by any animation slot is skipped here, so this path does
				// not give one enemy to two slots.
				if(CheckTargetInAttackWithAnimationAttack(target)){
					return;
				}
				if(null != animationsAttack[indexInTargets]){
					AnimationController animationController = animationsAttack[indexInTargets].GetComponent<AnimationController>();
					// A running slot keeps its current target, and SetSize gets the maximum range
					// in world units after Run.
					if(animationController.isRunning == false){
						animationController.target = target;
						animationController.targetLastPos = target.transform.position;
						animationController.Run();
						animationController.SetSize(tower.attackRangeMax / 100f);
					}
				}
			}
			
		}
		
		private void StopAnimationAttack(int indexInTargets)
		{
			if(animationsAttack.Length > 0){
				// Only slots that are running are stopped and have their target cleared.
				if(null != animationsAttack[indexInTargets] && animationsAttack[indexInTargets].GetComponent<AnimationController>().isRunning){
					animationsAttack[indexInTargets].GetComponent<AnimationController>().Stop();
					animationsAttack[indexInTargets].GetComponent<AnimationController>().target = null;
				}
			}
		}
		
		private void StopAnimationAttackImmediate(int indexInTargets)
		{
			if(animationsAttack.Length > 0){
				if(null != animationsAttack[indexInTargets] && animationsAttack[indexInTargets].GetComponent<AnimationController>().isRunning){
					animationsAttack[indexInTargets].GetComponent<AnimationController>().StopImmediate();
					animationsAttack[indexInTargets].GetComponent<AnimationController>().target = null;
				}
			}
		}


		private bool CheckTargetInAttackWithAnimationAttack(GameObject target){
			foreach(var anim in animationsAttack){
				if(null != anim && target == anim.GetComponent<AnimationController>().target){
					return true;
				}
			}
			return false;
		}
		
		private void RunAnimationAttackTarget(EnemyController enemy){
			if(animationsAttack.Length > 0){
				if(enemy.GetComponent<AnimationController>().isRunning == false){
					GetAAnimationAttack().GetComponent<AnimationController>().target = enemy.gameObject;
					GetAAnimationAttack().GetComponent<AnimationController>().Run();
				}
			}
		}
		
		private void StopAnimationAttackTarget(EnemyController enemy){
			foreach(GameObject item in animationsAttack){
				if(item.GetComponent<AnimationController>().target == enemy.gameObject){
					item.GetComponent<AnimationController>().Stop();
					break;
				}
			}
		}

		
		/// <summary>
		/// Fires the straight shot at targets[0]. Curved towers add two more shots from the side
		/// barrels at angles -30 and 30, so each call makes three bullets.
		/// </summary>
		private void AttackFirstTarget(){
			AttackTarget(0, 0);
			
			if(bulletMoveCurve == true){
				// Left and right barrel objects are created on the first curved shot, 0.8 to each
				// side of the gun barrel.
				if(gunBarrelLeft == null){
					CreateGunBarrel(0.8f);
				}
				AttackTarget(0, -30, gunBarrelLeft.transform.position);
				AttackTarget(0, 30, gunBarrelRight.transform.position );
			}
		}
		
		/// <summary>
		/// Returns the first animation slot that is not running, or null when all are busy.
		/// </summary>
		private GameObject GetAAnimationAttack(){
			foreach(GameObject item in animationsAttack){
				if(item.GetComponent<AnimationController>().isRunning == false){
					return item;
				}
			}
			return null;
		}

		private void CreateGunBarrel(){
			gunBarrelRight = new GameObject();
			gunBarrelRight.transform.parent = towerController.gunBarrel.transform.parent;
			gunBarrelRight.transform.localPosition = towerController.gunBarrel.localPosition + new Vector3(0.3f, 0f, 0f);

			gunBarrelRight.name = "GunBarrelRight";

			gunBarrelLeft = new GameObject();
			gunBarrelLeft.transform.parent = towerController.gunBarrel.transform.parent;
			gunBarrelLeft.transform.localPosition = towerController.gunBarrel.localPosition + new Vector3(-0.3f, 0f, 0f);

			gunBarrelLeft.name = "GunBarrelLeft";

		}

		private void CreateGunBarrel(float delta){
			gunBarrelRight = new GameObject();
			gunBarrelRight.transform.parent = towerController.gunBarrel.transform.parent;
			gunBarrelRight.transform.localPosition = towerController.gunBarrel.localPosition + new Vector3(delta, 0f, 0f);
			
			gunBarrelRight.name = "GunBarrelRight";
			
			gunBarrelLeft = new GameObject();
			gunBarrelLeft.transform.parent = towerController.gunBarrel.transform.parent;
			gunBarrelLeft.transform.localPosition = towerController.gunBarrel.localPosition + new Vector3(-delta, 0f, 0f);
			
			gunBarrelLeft.name = "GunBarrelLeft";
			
		}

		private void SetBulletPosition(BulletController bullet){
			// Only exactly two bullets per turn use the side barrels here, and any other count
			// starts at the gun barrel.
			if(numberBulletInOneTurn != 2){
				bullet.transform.position = towerController.gunBarrel.transform.position;
			}
			else{
				if(gunBarrelUsed == 1){
					bullet.transform.position = gunBarrelRight.transform.position;
				}
				else{
					bullet.transform.position = gunBarrelLeft.transform.position;
				}
				gunBarrelUsed = -gunBarrelUsed;
			}
		}

		internal void WhenHaveNoTarget()
		{
			// Raised when the tower runs out of targets, pairing with StartAttack raised in
			// Attack.
			EndAttack.Invoke();
		}
	}
}
