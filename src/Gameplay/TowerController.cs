/*
 * Drives one placed tower from construction to removal. StartBuild loads the level's parameters,
 * charges the price and shows a fill indicator. Update then advances a millisecond timer, finishes
 * the build and runs the hellfire cycle; when an attack component is present it also collects
 * enemies in range, drops those that leave it, turns the gun and fires. The tower adds itself to
 * GameData's active tower list so interaction towers can find it, and such a tower links to it
 * through connectedTower and bonusDmgPercent. Upgrade, Sell and ReturnPool hand the object back to
 * SpawnTower, and OnDisable resets per-use state so a pooled object can be started again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


namespace Gameplay
{
    [RequireComponent (typeof (TowerSoundController))]
	public class TowerController : MonoBehaviour 
	{
		public enum TowerType
		{
			Minigun, 
			SubZero, 
			DisrupterLaser, 
			RocketLauncher, 
			Electricshock, 
			FlameThrower, 
			SonicBlast, 
			MissileLauncher, 
			DisintegratorRay, 
			ToxicDispenser, 
			OmegaCannon,
		}

		/// <summary>
		/// Milliseconds since the start or since the last shot; the same counter serves first as
		/// the build timer and then as the reload timer.
		/// </summary>
		protected float countTime;
		/// <summary>
		/// Milliseconds spent in the current hellfire phase, which is either the active duration or
		/// the cooldown.
		/// </summary>
		protected float countTimeHell;
	    protected bool isBuildDone;
	    protected bool isStarted;
	    [HideInInspector]
		public bool isUsingHellFire;
        public bool attackMultiTarget;
		/// <summary>
		/// Parameters for the current id and level, set by StartBuild and read by nearly every
		/// other method, OnDisable included.
		/// </summary>
		public Parameter.Tower tower;
		protected BuildTowerFilled buildTowerFilled;
        /// <summary>
        /// Enemies currently in range; targets[0] is the one aimed at and fired on.
        /// </summary>
        public List<EnemyController> targets;

	    public DamageViewType damageViewType;
		[HideInInspector]
		public int damage;
		[HideInInspector]
		public int bonusDmgPercent;
		/// <summary>
		/// Minimum milliseconds between shots, compared against countTime and swapped between the
		/// normal and hellfire values.
		/// </summary>
		protected int reload;
		protected float rotateRatiio = 300f;
		public float maxAngleCanAttack = 15f;
		[HideInInspector]
		public float attackRangeMax = 1f;
		private float attackRangeMin = 0f;
		public bool lookFolowTarget = true;
		/// <summary>
		/// Target count from the previous frame, used to detect the moment the list becomes empty.
		/// </summary>
		private int countTargetBefore;
		/// <summary>
		/// Turn speed used as the gun's slerp factor; it is doubled after each shot and restored
		/// when the target list empties.
		/// </summary>
		private float angularVelocity;
		private bool isChoosed;

		[HideInInspector]
		public int priceNextLevel;

		[HideInInspector]
		public bool isConnectedToOtherTower;

		public Transform gun, gunBarrel;
		public HellfireController hellfireAnimation;
		public GameObject shadow;
		private TowerAttackController towerAttackController;
		private TowerSoundController towerSoundController;
		private TowerInteractionsController towerInteractionsController;
		[HideInInspector]
		public TowerController connectedTower;
		public LineTowerConnectionController lineTowerConnectionController;
		public GameObject levelIcon;

		public bool canAttackEnemy, canInteractTower;
		public bool IsHellFireEnable { get; set; } 
		public bool hasFireAnimation;
		public float deltaDistanceFireAnimation = -0.02f;

		[HideInInspector]
		public bool hasDamage = true;

		public CanUpgradeStatus CanUpgradeStatus { get; set; }

		internal int finalDamage {
			get {
				// Truncates toward zero, e.g. damage 100 with bonusDmgPercent 25 gives (int)(100 *
				// 1.25) = 125, and bonus 33 on damage 10 gives (int)13.3 = 13.
				return (int)(damage * (1f + bonusDmgPercent / 100f));
			}
		}

		public void StartBuild (int id, int level)
		{
			tower = Parameter.TowerParameter.Instance.GetTowerParameter (id, level);
			ReSize ();
			buildTowerFilled = PoolFilled.Current.Get ();
			buildTowerFilled.transform.position = transform.position;
			buildTowerFilled.transform.localScale = transform.localScale;
			isStarted = true;

			// The price of the level being built is charged here, so when Upgrade calls StartBuild
			// on the new object it pays the next level's price.
			GameData.Instance.Money -= tower.price;

			// Parameter ranges are in hundredths of a world unit, e.g. 250 becomes 2.5 units; the
			// distance checks compare against these values squared.
			attackRangeMax = tower.attackRangeMax / 100f;
			attackRangeMin = tower.attackRangeMin / 100f;
			angularVelocity = tower.angularVelocity;

			ShowSize (false);

			// A negative value here is treated by UpdateUpgrade as the maximum level.
			priceNextLevel = Parameter.TowerParameter.Instance.GetPrice (id, level + 1);
			shadow.SetActive (true);

			LoadValueWhenNomal ();

			// The upgrade sound plays only for levels above 0.
			if (towerSoundController && level > 0) {
				towerSoundController.StartUpgrade ();
			}

			// Once registered, the tower appears in the list scanned by
			// TowerInteractionsController.FindNearTowers.
			GameData.Instance.listActiveTower.Add (this);
		}

		private void ReSize ()
		{
			// Scales the sprite so its width is 80% of the size parameter in world units, e.g.
			// size 100 and a sprite 2 units wide give a uniform scale of 0.8 / 2 = 0.4.
			float lengthImage = 0.8f * tower.size / 100f;
			float sizeOfImage = GetComponent<SpriteRenderer> ().sprite.bounds.size.x;
			float ratio = lengthImage / sizeOfImage;
			transform.localScale = new Vector3 (ratio, ratio, ratio);
		}

		private void Awake ()
		{
			towerAttackController = GetComponent<TowerAttackController> ();
			towerSoundController = GetComponent<TowerSoundController> ();
			towerInteractionsController = GetComponent<TowerInteractionsController> ();

			// Capability flags follow the optional components, so towers without an attack or
			// interaction component skip those code paths.
			canAttackEnemy = null != towerAttackController;
			canInteractTower = null != towerInteractionsController;
		}

		private void Update ()
		{
			// Order matters: time advances before the build check, and targets are added, then
			// pruned, before the attack uses targets[0].
			UpdateTime ();
			UpdateBuild ();
			UpdateHellFire ();
			if (canAttackEnemy) {
				UpdateFindTarget ();
				UpdateRemoveTarget ();
				UpdateAttack ();
				UpdateListTarget ();
			}
			UpdateSize ();
		}

		private void UpdateTime ()
		{
			if (!isStarted) {
				return;
			}
			// Stops accumulating past 100000 ms, so the counter stays bounded while the tower
			// idles with no target.
			if (countTime < 100000) {
				countTime += Time.deltaTime * 1000;
			}
		}

		private void UpdateBuild ()
		{
			if (!isStarted) {
				return;
			}
			if (!isBuildDone) {
				// Remaining fraction of build time, e.g. timeBuild 2000 with countTime 500 gives
				// 0.75, falling to 0 as the build completes.
				float percent = (tower.timeBuild - countTime) / tower.timeBuild;
				buildTowerFilled.UpdateFilled (percent);

				if (countTime >= tower.timeBuild) {
					isBuildDone = true;
					OnBuildDone ();
				}
			}
		}

		private bool UpdateFindTarget ()
		{
			if (!isBuildDone) {
				return false;
			}

			// Null entries found in the shared enemy list are removed from it while a copy of it is
			// iterated.
			if (GameData.Instance.listActiveEnemy.Count.Equals (0)) {
                    return false;
			}

			foreach (var monster in GameData.Instance.listActiveEnemy.ToArray ()) {
				if (null == monster) {
					GameData.Instance.listActiveEnemy.Remove (monster);
					continue;
				}
			    if (targets.Contains(monster))
			    {
			        continue;
			    }
				// Air-attack round towers take every enemy, air-attack non-round towers take only
				// air enemies, and ground round towers take only ground enemies.
				if (tower.isAirAttack) {
					if (tower.isRoundAttack) {
						CheckDistanceAndAddTarget (monster);
					} else {
						if (monster.IsAir) {
							CheckDistanceAndAddTarget (monster);
						}
					}
				} else {
					if (tower.isRoundAttack) {
						if (!monster.IsAir) {
							CheckDistanceAndAddTarget (monster);
						}
					}
				}
			}

			return HaveTarget ();
		}

		private void UpdateRemoveTarget ()
		{
			if (!HaveTarget ()) {
				return;
			}
			if (!isBuildDone) {
				return;
			}

			// Iterates backwards so RemoveAt does not shift an unvisited entry into the current
			// index; the attack controller is told about each removal as well.
			for (int i = targets.Count - 1; i >= 0; i--) {
				if (this.SqrDistance (targets [i].gameObject) < attackRangeMin * attackRangeMin
				    || this.SqrDistance (targets [i].gameObject) > attackRangeMax * attackRangeMax
				    || !targets [i].gameObject.activeSelf) {
					towerAttackController.RemoveTarget (targets [i]);
					targets.RemoveAt (i);
				}
			}
		}

		private void UpdateAttack ()
		{
			if (!isBuildDone) {
				return;
			}

			if (HaveTarget ()) {
				StartTurringToAttack ();
			} else {
				WhenHaveNoTarget ();
			}
		}

		private void UpdateSize ()
		{
			if (isBuildDone && !isChoosed) {
				ShowSize (GameData.Instance.IsBuying);
			}
		}

		private void UpdateHellFire ()
		{
			// Hellfire exists only from level 1 upward and only after the build finishes.
			if (!isBuildDone || tower.level < 1) {
				return;
			}
			// Two phases share countTimeHell: while active it runs up to hellFireTime, and while
			// neither active nor ready it counts the cooldown; once ready, nothing counts until
			// HellFire is called.
			if (isUsingHellFire) {
				countTimeHell += Time.deltaTime * 1000f;
				if (countTimeHell >= tower.hellFireTime) {
					EndHellfire ();
				}
			} else {
				if (!IsHellFireEnable) {
					countTimeHell += Time.deltaTime * 1000f;
					if (countTimeHell > tower.hellFireCoolDown) {
						IsHellFireEnable = true;
						countTimeHell = 0f;
						hellfireAnimation.CanHellFire ();
					}
				}
			}
		}

		private void EndHellfire ()
		{
			hellfireAnimation.Stop ();
			isUsingHellFire = false;
			countTimeHell = 0;
			LoadValueWhenNomal ();
			if (towerInteractionsController) {
				towerInteractionsController.HellfireEnd ();
			}
		}

		private void UpdateUpgrade ()
		{
			if (!isBuildDone) {
				return;
			}

			// Recomputed on demand by GetUpgradeEnable against the current money, so the status
			// follows spending elsewhere.
			if (priceNextLevel < 0) {
				CanUpgradeStatus = CanUpgradeStatus.MaxUpgrade;
			} else if (priceNextLevel <= GameData.Instance.Money) {
				CanUpgradeStatus = CanUpgradeStatus.CanUpgrade;
			} else {
				CanUpgradeStatus = CanUpgradeStatus.CannotUpgrade;
			}
		}

		private void UpdateListTarget ()
		{
			if (!isBuildDone) {
				return;
			}

			// Reacts only to transitions between empty and non-empty, which is why
			// countTargetBefore is saved at the end.
			if (countTargetBefore.Equals (0)) {
				if (HaveTarget ()) {
					WhenListTargetToBeNotEmpty ();
				}
			} else {
				if (targets.Count.Equals (0)) {
					WhenListTargetToBeEmpty ();
				}
			}

			countTargetBefore = targets.Count;
		}

		private void UpdateWhenLoading ()
		{
			if (GameData.Instance.isRestart) {
				Destroy (gameObject);
			}
		}

		public void ShowSize (bool show)
		{
			GetComponent<SpriteRenderer> ().enabled = show;
		}

		void OnBuildDone ()
		{
			PoolFilled.Current.Push (buildTowerFilled);
			// Pushing the timer far past any reload lets the first shot happen as soon as the gun
			// is aimed, and UpdateTime stops adding because the value is above its cap.
			countTime = 1000000;
			if (canInteractTower) {
				towerInteractionsController.StartInteract (tower.attackRangeMax);
			}
		}

		private void StartTurringToAttack ()
		{
			if (lookFolowTarget) {
				LookAtPos (targets [0].transform.position);
			}

			// Fires only when the reload time has passed and the gun is within maxAngleCanAttack
			// of the target; resetting countTime restarts the reload.
			if (countTime >= reload && LookAtStraightTarget (targets [0].transform.position)) {
				Attack ();
				// Doubling the turn speed lets the gun track faster while engaged;
				// WhenListTargetToBeEmpty restores it.
				angularVelocity = 2 * tower.angularVelocity;
				countTime = 0;
			}
		}

		private void WhenHaveNoTarget ()
		{
			GetComponent<TowerAttackController> ().WhenHaveNoTarget ();
		}

		public void StopAttack ()
		{
			GetComponent<TowerAttackController>().StopAttack();
		}

		private float Distance (GameObject enemy)
		{
			// A missing or destroyed object yields 1000, which is normally beyond any attack
			// range.
			float distance = 1000;
			if (enemy != null) {
				distance = Vector3.Distance (transform.position, enemy.transform.position);
			}
			return distance;
		}

		private float SqrDistance (GameObject enemy)
		{
			float distance = 1000;
			if (enemy != null) {
				distance = (transform.position - enemy.transform.position).sqrMagnitude;
			}
			return distance;
		}

		private void LookAtPos (Vector3 posToLook)
		{
			Vector3 diff = posToLook - transform.position;
			diff.Normalize ();

			// The +90 offset turns the atan2 direction into the gun's z rotation, e.g. a target
			// directly to the right gives 0 + 90 = 90 degrees.
			float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg + 90;
			Quaternion rotation = Quaternion.AngleAxis (rot_z, Vector3.forward);
			// Moves a fraction of the remaining angle each frame, e.g. angularVelocity 300 at 0.02
			// s per frame gives t ≈ 0.02 * 0.01745 * 300 ≈ 0.105.
			gun.rotation = Quaternion.Slerp (gun.rotation, rotation, (Time.deltaTime * Mathf.Deg2Rad * angularVelocity));
		}

		private void LookAtPosDirect (Vector3 posToLook)
		{
			Vector3 diff = posToLook - transform.position;
			diff.Normalize ();

			float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg + 90;
			Quaternion rotation = Quaternion.AngleAxis (rot_z, Vector3.forward);
			gun.rotation = rotation;
		}

		private bool LookAtStraightTarget (Vector2 pos)
		{
			bool canAttackNow = false;
			// Angle returns values in the same 0–360 range as eulerAngles.z, so the difference is
			// the aiming error in degrees.
			if (maxAngleCanAttack > Mathf.Abs (Angle (gun.position, pos) - gun.eulerAngles.z)) {
				canAttackNow = true;
			}
			// Towers that do not turn toward their target can always fire.
			if (!lookFolowTarget) {
				canAttackNow = true;
			}
			return canAttackNow;
		}

		/// <summary>
		/// Matches LookAtPos's rotation convention, e.g. a vector (1, 0) gives 90, (0, 1) gives
		/// 180, (0, -1) gives 0, (1, -1) gives 90 - 45 = 45 and (-1, -1) gives 450 - 135 = 315.
		/// </summary>
		private float Angle (Vector2 from, Vector2 to)
		{
			Vector2 v = to - from;
			if (v.x == 0) {
				if (0 >= v.y) {
					return 0;
				} else {
					return 180;
				}
			} else {
				if (0 <= v.y) {
					return 90 + Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
				} else {
					if (0 < v.x) {
						return 90 + Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
					} else {
						return 450 + Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
					}
				}
			}
		}

		protected virtual void Attack ()
		{
			towerAttackController.Attack ();
			if (hasFireAnimation) {
				FireAnimation ();
			}
		}

		public void Sell ()
		{
			// Refunds the level's value parameter, then releases links before the object is
			// pooled.
			GameData.Instance.Money += tower.value;

			DisconectToInteractedTower ();
			ReturnPool ();
		}

		public void HellFire ()
		{
			// Does nothing unless the cooldown has finished; activating swaps in hellfire damage
			// and reload and restarts countTimeHell for the active phase.
			if (IsHellFireEnable) {
				LoadValueWhenHellFire ();
				hellfireAnimation.RunHellFire ();
				IsHellFireEnable = false;
				countTimeHell = 0f;
				isUsingHellFire = true;
				towerSoundController.HellfireStart ();
				if (towerInteractionsController) {
					towerInteractionsController.HellfireStart ();
				}
			}
		}

		public void Upgrade ()
		{
			// Builds the next level as a separate pooled object at the same spot and with the same
			// gun angle, then pools this one.
			if (tower.level + 1 < Parameter.TowerParameter.Instance.GetNumberOfLevel ()) {
				
				TowerController newTower = SpawnTower.Current.Get (tower.id, tower.level + 1);

				newTower.transform.position = transform.position;
				newTower.gun.eulerAngles = gun.eulerAngles;
				newTower.StartBuild (tower.id, tower.level + 1);
				newTower.shadow.SetActive (true);
				// Links must be transferred before ReturnPool, which clears connectedTower and
				// isConnectedToOtherTower.
				UpgradeTowerWasConnected (newTower);
				UpgradeCanInteractTower (newTower);
				ReturnPool ();
			} else {
				Debug.LogError ("Can't upgrade: Max level!");
			}
		}

		public Parameter.Tower GetTowerParameter ()
		{
			return tower;
		}

		public int GetFinalDamage ()
		{
			return finalDamage;
		}

		void OnMouseUp ()
		{
			if (GameData.Instance.IsGameOver) {
				return;
			}

			// Clicks are ignored while the game is over, while the settings popup is open, or
			// while an upgrade popup is already showing.
			if (CanvasController.Current.isSettingPopupExist) {
				if (CanvasController.Current.settingPopupController.isOpen) {
					return;
				}
			}
			if (!CanvasController.Current.upgradeTowerPopupController.Active) {
				if (isBuildDone) {
					ShowUpgradePopup ();
					ChoosedTower ();
					isChoosed = true;
					ShowSize (isChoosed);
				}
			}
		}

		void ShowUpgradePopup ()
		{
			CanvasController.Current.upgradeTowerPopupController.Init (this);
		}

		private void OnDisable ()
		{
			// Resets per-use state so a pooled object restarts cleanly; tower must already be set,
			// since its angular velocity is read here.
			IsHellFireEnable = false;
			countTime = 0f;
			countTimeHell = 0f;
			isBuildDone = false;
			isStarted = false;
			buildTowerFilled = null;
			countTargetBefore = 0;
			angularVelocity = tower.angularVelocity;
			targets.Clear ();
			// When a BuyTower component is present, this controller is disabled and BuyTower takes
			// over the object.
			if (GetComponent<BuyTower> () != null) {
				GetComponent<TowerController> ().enabled = false;
				GetComponent<BuyTower> ().enabled = true;
			}
			ShowSize (true);
            if (canAttackEnemy)
            {
                towerAttackController.StopAnimationAttackImmediate();
            }
			shadow.SetActive (false);
			hellfireAnimation.Stop ();
			hellfireAnimation.gameObject.SetActive (false);
			gun.transform.localPosition = Vector3.zero;
		}

        public void ReturnPool()
        {
            // Drops link references and leaves the active list before pushing back to SpawnTower
            // under the current id and level.
            isConnectedToOtherTower = false;
            connectedTower = null;
            lineTowerConnectionController = null;
            GameData.Instance.listActiveTower.Remove(this);
            if (GameData.Instance.isRestart && canInteractTower)
            {
                towerInteractionsController.RestartGame();
            }
            targets.Clear();
            SpawnTower.Current.Push(this, tower.id, tower.level);
        }

		public void DisconectToInteractedTower ()
		{
			// Handles both roles: as a receiver it detaches from the tower that boosts it, and as
			// a booster it releases every tower it boosts.
			if (isConnectedToOtherTower) {
				connectedTower.towerInteractionsController.DisconnectTower (this);
				isConnectedToOtherTower = false;
			}
			if (canInteractTower) {
				towerInteractionsController.ResetWhenSellTower ();
			}
		}

		public bool GetHellFireEnable ()
		{
			return IsHellFireEnable;
		}

		public CanUpgradeStatus GetUpgradeEnable ()
		{
			UpdateUpgrade ();
			return CanUpgradeStatus;
		}

		public int GetHellfireReload ()
		{
			int time;
			if (!isBuildDone || tower.level < 1) {
				time = -1;
			} else {
				if (!isUsingHellFire && !IsHellFireEnable) {
					// Whole seconds left in the cooldown, e.g. hellFireCoolDown 30000 with
					// countTimeHell 12500 gives 17; -1 means unavailable, running or ready.
					time = (int)((tower.hellFireCoolDown - countTimeHell) / 1000);  
				} else {
					time = -1;
				}
			}
			return time;
		}

		bool HaveTarget ()
		{
			return targets.Count > 0;
		}

		void LoadValueWhenNomal ()
		{
			damage = tower.damage;
			// Only interaction towers take a bonus from their own parameters; other towers receive
			// it from the tower they are linked to.
			if (canInteractTower) {
				bonusDmgPercent =  tower.damageBonusPercent;
			}
			reload = tower.reload;
			hasDamage = damage > 0;
		}

		void LoadValueWhenHellFire ()
		{
			damage = tower.damageHellFire;
			if (canInteractTower) {
				bonusDmgPercent =  tower.damageBonusPercentHellfire;
			}
			reload = tower.reloadHellFire;
		}

		private void ChoosedTower ()
		{
			// Moves the shared range indicator onto this tower and sizes it with both ranges.
			TowerRangeController towerRangeController = GameplayManager.Current.towerRange.GetComponent<TowerRangeController> ();
			towerRangeController.transform.position = transform.position;
			towerRangeController.tower = gameObject;
			towerRangeController.SetRangeAttackMax (attackRangeMax);
			towerRangeController.SetRangeAttackMin (attackRangeMin);
		}

		public void UnChooseTower ()
		{
			TowerRangeController towerRangeController = GameplayManager.Current.towerRange.GetComponent<TowerRangeController> ();
			towerRangeController.HideRange (gameObject);
			isChoosed = false;
			ShowSize (isChoosed);
		}

		void WhenListTargetToBeNotEmpty ()
		{
		}

		void WhenListTargetToBeEmpty ()
		{
			angularVelocity = tower.angularVelocity;
		}

		void UpgradeTowerWasConnected (TowerController newTower)
		{
			if (isConnectedToOtherTower) {
				// The new tower inherits this tower's link and bonus, and replaces this tower in
				// the booster's list.
				newTower.connectedTower = connectedTower;
				newTower.isConnectedToOtherTower = true;
				newTower.bonusDmgPercent = bonusDmgPercent;
				newTower.lineTowerConnectionController = lineTowerConnectionController;
				connectedTower.towerInteractionsController.interactionTowers.Remove (this);
				connectedTower.towerInteractionsController.interactionTowers.Add (newTower);
			}
		}

		void UpgradeCanInteractTower (TowerController newTower)
		{
			if (canInteractTower) {
				// The new tower copies the entries before ResetWhenUpgrade clears this list.
				newTower.towerInteractionsController.SetTowersInteracted (towerInteractionsController.interactionTowers);
				towerInteractionsController.ResetWhenUpgrade ();
			}
		}

		public void StartAutoDestroy ()
		{
			// Destroys the tower after lifeTime seconds, 60 by default, unless StopAutoDestroy
			// cancels it first.
			Invoke ("DestroyMe", lifeTime);
		}

		public void StopAutoDestroy ()
		{
			CancelInvoke ("DestroyMe");
		}

		public void DestroyMe ()
		{
			SpawnTower.Current.Remove (this);
			Destroy (gameObject);
		}

		private void CheckDistanceAndAddTarget (EnemyController enemy)
		{
			float distance = SqrDistance (enemy.gameObject);
			float maxAttackRange = attackRangeMax * attackRangeMax;
			float minAttackRange = attackRangeMin * attackRangeMin;
			bool lessThanMaxRange = false, greaterThanMinRange = false;
			// Both bounds are inclusive on squared distances, e.g. min 0.5 and max 2 accept
			// squared distances 0.25 to 4, so an enemy 1.5 away (2.25) is added.
			if (distance <= maxAttackRange)
			{
			    lessThanMaxRange = true;
			}
			if (minAttackRange <= distance)
			{
			    greaterThanMinRange = true;
			}
			if (lessThanMaxRange && greaterThanMinRange)
			{
			    targets.Add(enemy);
			}
		}

		private float lifeTime = 60f;

		private void FireAnimation ()
		{
			// Subtracting 90 recovers the firing direction from the gun rotation set in LookAtPos,
			// and the negative delta moves the gun backwards along it as recoil.
			float angle = (gun.transform.localEulerAngles.z - 90) * Mathf.PI / 180;
			float x = deltaDistanceFireAnimation * Mathf.Cos(angle);
			float y = deltaDistanceFireAnimation * Mathf.Sin(angle);
			Vector3 pos = new Vector3(x, y, 0);
			Sequence animation = DOTween.Sequence();
			animation.Append(gun.transform.DOLocalMove(pos, Time.deltaTime));
			// Return time scales with the recoil distance: the default -0.02 gives 2 frames' worth
			// of deltaTime.
			animation.Append(gun.transform.DOLocalMove(Vector3.zero, deltaDistanceFireAnimation / -0.01f * Time.deltaTime));
		}
	}
}
