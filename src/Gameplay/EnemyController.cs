/*
 * Drives one pooled enemy from spawn to removal. StartRun loads its stats, picks a random line at
 * the given gate, tweens the transform along that DOTween path and adds the enemy to GameData's
 * active list. Every frame, Update clamps health, redraws the health bar, eases speed toward the
 * current slow and moves the shadow. Towers call the DecreaseHealth overloads, which can also slow
 * the enemy or tint it through BrightnessShaderValue for about a second. When health reaches zero
 * or the path ends, the enemy pays out money or costs the player health, then goes back to
 * SpawnEnemy's pool, which starts a 60-second self-destroy timer.
 */
using UnityEngine;
using DG.Tweening;
using Parameter;
using MyCustom;
using GeneralVariable;
using System.Collections;
using Spine;
using Spine.Unity;

namespace Gameplay
{
	public class EnemyController : CustomMonoBehaviour
	{
		public Transform healthBarBg;
		public Transform healthBarStatus;

		public Enemy enemy;

		/// <summary>
		/// Chooses the death effect: false spawns an enemy explosion scaled to three times this
		/// enemy, true spawns the ExplosionEnemy2 smoke effect.
		/// </summary>
		[SerializeField] private bool isCar;

		/// <summary>
		/// Remaining health; UpdateHealth clamps it to the range 0 to enemy.health and treats 0 or
		/// below as death.
		/// </summary>
		private int currentHealth;
		/// <summary>
		/// Stops the boss death voice from playing twice in one run; SetParameter clears it.
		/// </summary>
		private bool isDeathVoice = false;

		private float minDistance = 0.1f;

		private Vector3 healthPos;
		private Vector3 endPoint;

		/// <summary>
		/// Path tween created in StartRun; speedPercent reads and writes its timeScale, so
		/// speedPercent needs StartRun to have run first.
		/// </summary>
		private Tween tween;

		[HideInInspector] public bool IsAir;

		/// <summary>
		/// Target speed percent of the strongest active slow; 100 means no slow.
		/// </summary>
		private int slowPercent = 100;

		/// <summary>
		/// Each flag marks one tint as showing, so a repeated hit neither restarts the tint nor
		/// schedules a second stop.
		/// </summary>
		private bool hasFxBurn;
		private bool hasFxIce;
		private bool hasFxBrighness;
		private bool hasFxToxic;

		private SkeletonAnimation skeletonAnimation;
		private float skeletonStartTimeScale;
		/// <summary>
		/// Speed as a percent of the tween's normal rate: reading gives timeScale × 100, and
		/// writing goes through ChangeSpeedPercent.
		/// </summary>
		private float speedPercent
		{
			get { return tween.timeScale * 100; }
			set { ChangeSpeedPercent(value); }
		}

		/// <summary>
		/// A trail is attached in StartAttachTail only when this is EffectKey.CarTires.
		/// </summary>
		[SerializeField] private EffectKey tailType;
		[SerializeField] private float tailSize;
		private EffectsController tiresMarks;
		[SerializeField] private GameObject shadow;
		/// <summary>
		/// Offset from this enemy's position at which UpdateShadow places the shadow.
		/// </summary>
		public Vector3 dolech;
		/// <summary>
		/// Applies one percent as a fraction to the path tween, to the skeleton (relative to its
		/// starting scale) and to the tire marks; for example, 75 gives 0.75.
		/// </summary>
		private void ChangeSpeedPercent(float value)
		{
			this.tween.timeScale = value / 100;
			if (skeletonAnimation)
			{
				this.skeletonAnimation.timeScale = this.skeletonStartTimeScale * value / 100;
			}
			if (tiresMarks)
			{
				tiresMarks.GetComponent<CareTiresController>().SetSpeed(value / 100);
			}
		}
		/// <summary>
		/// Enemies without a SkeletonAnimation skip both the event subscription and the time-scale
		/// capture.
		/// </summary>
		private void Start()
		{
			this.skeletonAnimation = this.GetComponent<SkeletonAnimation>();
			if (skeletonAnimation)
			{
				this.skeletonAnimation.state.Complete += PlayBossWalkSfx;
				this.skeletonStartTimeScale = this.skeletonAnimation.timeScale;
			}
		}
		void Update()
		{
			UpdateHealth();
			UpdateSlow();
			UpdateShadow();
		}

		/// <summary>
		/// Damage is only acted on here, once per frame: zero or less calls Dead, and health above
		/// the maximum is clamped.
		/// </summary>
		private void UpdateHealth()
		{
			if (currentHealth <= 0)
			{
				currentHealth = 0;
				Dead();
			}
			else if (currentHealth > enemy.health)
			{
				currentHealth = enemy.health;
			}

			if (enemy.health > 0)
			{
				// Bar width is the health fraction, so 30 of 120 gives an x scale of 0.25; the
				// check avoids dividing by zero.
				this.healthBarStatus.localScale = new Vector3((float)currentHealth / enemy.health, 1, 1);
			}

			// Integer division: for a boss with 95 health, the voice plays at 9 health or less.
			if (this.enemy.isBoss && currentHealth <= (enemy.health / 10) && !isDeathVoice)
			{
				isDeathVoice = true;
				EnemySoundManager.Current.BossDeathVoice();
			}

			// Keeps the bar upright and just above the enemy while the enemy rotates to face its
			// path.
			this.healthBarBg.rotation = Quaternion.identity;
			this.healthBarBg.position = transform.position + new Vector3(0, 0.15f, 0f);
		}

		/// <summary>
		/// Counts the kill, pays enemy.value, leaves the active list and spawns the death effects:
		/// a smudge at a random angle, plus a big camera shake for bosses. It then pools itself.
		/// </summary>
		private void Dead()
		{
			Singleton<GameServiceManager>.Instance.KillEnemyCount++;
			GameData.Instance.Money += enemy.value;
			GameData.Instance.listActiveEnemy.Remove(this);

			if (!this.isCar)
			{
				var explosionTransform = SingletonMonoBehaviour<SpawnEnemyExplosionController>.Instance.Get().gameObject.transform;
				explosionTransform.position = transform.position;
				explosionTransform.localScale = 3 * transform.localScale;
			}
			else
			{
				var smoke = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.ExplosionEnemy2);
				smoke.gameObject.transform.position = this.transform.position;
				smoke.gameObject.SetActive(true);
				smoke.Play();
			}
			EnemySoundManager.Current.PlayDeadEfx(this.enemy.isBoss);
			var effectsController = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.Smudge1, this.transform.position, default(Quaternion));
			effectsController.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
			if (this.enemy.isBoss)
			{
				SingletonMonoBehaviour<CameraController>.Instance.ShakeBig();
			}
			ReturnPool();
		}

		/// <summary>
		/// Tween completion callback. A boss reaching the end costs 20 player health and any other
		/// enemy costs 1; no money is paid.
		/// </summary>
		private void OnMoveToEndPoint()
		{
			if (enemy.isBoss)
			{
				GameplayManager.Current.DecreaseHealth(20);
			}
			else
			{
				GameplayManager.Current.DecreaseHealth(1);
			}

			GameData.Instance.listActiveEnemy.Remove(this);
			ReturnPool();
		}

		private void UpdateWhenLoading()
		{
			if (GameData.Instance.isRestart)
			{
				Destroy(gameObject);
			}
		}

		private void PlayBossWalkSfx(Spine.AnimationState state, int trackIndex, int loopCount)
		{
		}

		public void StartRun(int id, int level, int gate)
		{
			SetParameter(id, level);

			// Integer Random.Range excludes its maximum, so the line index falls in the range 0 to
			// LineCount - 1.
			var lineObj = LineManager.Current.GetLine(gate, Random.Range(0, Middle.Config.Instance.LineCount));
			var path = lineObj.GetComponent<DOTweenPath>();

			endPoint = path.wps[path.wps.Count - 1];

			// Duration is path length over speed, so the enemy moves at a constant speed: length
			// 20 at speed 2 takes 10 seconds. The test config uses 0.7 seconds per unit of length
			// instead.
			var time = path.tween.PathLength() / enemy.speed;
			if (Singleton<TestConfig>.Instance.CustomEnemyWave)
			{
				time = path.tween.PathLength() * 0.7f;
			}
			this.transform.position = lineObj.transform.position;
			// Keeping the tween lets speedPercent change its time scale later; completing the path
			// calls OnMoveToEndPoint.
			tween = this.transform.DOPath(path.wps.ToArray(), time, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt(0).OnComplete(OnMoveToEndPoint);
			GameData.Instance.listActiveEnemy.Add(this);
			EnemySoundManager.Current.BossSpawn(this.enemy.isBoss);
			StartAttachTail();
		}

		/// <summary>
		/// Resets per-run state on a reused pooled object.
		/// </summary>
		private void SetParameter(int id, int level)
		{
			enemy = EnemyParameter.Instance.GetEnemyParameter(id, level);
			currentHealth = enemy.health;
			IsAir = enemy.isAir;
			isDeathVoice = false;
			SetOrderLayer();
		}

		/// <summary>
		/// Air enemies draw at sorting order 999; for ground enemies the order is left unchanged.
		/// </summary>
		private void SetOrderLayer()
		{
			if (IsAir)
			{
				GetComponent<Renderer>().sortingOrder = 999;
			}
		}

		/// <summary>
		/// Only subtracts; death and clamping wait for the next UpdateHealth. A negative value
		/// heals, capped at the maximum on that update.
		/// </summary>
		public void DecreaseHealth(int health)
		{
			currentHealth -= health;
		}

		/// <summary>
		/// Sets speed at once with no timer; while no slow is running, UpdateSlow then raises it by
		/// 2 each frame back to 100.
		/// </summary>
		public void DecreaseHealth(int health, int speedPercent)
		{
			DecreaseHealth(health);

			SetSpeedPercent(speedPercent);
		}

		/// <summary>
		/// timeSlow is in milliseconds, since UpdateSlow counts it down by deltaTime × 1000.
		/// </summary>
		public void DecreaseHealth(int health, int speedPercent, int timeSlow)
		{
			DecreaseHealth(health);

			SetSlow(timeSlow, speedPercent);
		}

		public void DecreaseHealth(int health, int speedPercent, int timeSlow, DamageFXType damageFXType)
		{
			DecreaseHealth(health);

			SetSlow(timeSlow, speedPercent);

			PlayDamageFX(damageFXType);
		}

		public void SetSpeedPercent(int percent)
		{
			this.speedPercent = percent;
		}

		/// <summary>
		/// Only a stronger slow (lower percent) replaces the current one; an equal percent only
		/// extends the time. Once the slow time runs out, slowPercent is back at 100.
		/// </summary>
		public void SetSlow(int slowTime, int slowPercent)
		{
			// For example, with 70 percent and 1000 ms left: a 50 percent slow replaces both
			// values, a 70 with 2000 ms only lengthens the time, and an 80 is ignored.
			if (slowPercent < this.slowPercent)
			{
				this.slowTime = slowTime;
				this.slowPercent = slowPercent;
			}
			else if (slowPercent == this.slowPercent && slowTime > this.slowTime)
			{
				this.slowTime = slowTime;
				this.slowPercent = slowPercent;
			}
		}

		/// <summary>
		/// Clears tints, kills the path tween, stops the tire marks and pools the enemy under
		/// enemy.id. SpawnEnemy.Get cancels the destroy timer if the object is reused first.
		/// </summary>
		public void ReturnPool()
		{
			StopFXBurning();
			StopFXIce();
			this.transform.DOKill();
			StopTail();
			SpawnEnemy.Current.Push(this, this.enemy.id);
			StartAutoDestroy();
		}

		IEnumerator ResetSpeed(int time)
		{
			yield return new WaitForSeconds(time / 1000f);

			SetSpeedPercent(100);
		}

		/// <summary>
		/// Remaining slow time in milliseconds.
		/// </summary>
		private float slowTime;
		/// <summary>
		/// Eases speed frame by frame instead of jumping. While slowed, speed drops 1 point per
		/// frame down to slowPercent; once the time runs out, slowPercent returns to 100 and speed
		/// climbs 2 points per frame. Going from 100 to a 60 slow takes 40 frames.
		/// </summary>
		private void UpdateSlow()
		{
			if (slowTime > 0)
			{
				slowTime -= Time.deltaTime * 1000;

				if (speedPercent > slowPercent)
				{
					speedPercent -= 1f;

					if (speedPercent < slowPercent)
					{
						speedPercent = slowPercent;
					}
				}
			}
			else
			{
				slowPercent = 100;
				if (speedPercent < 100)
				{
					speedPercent += 2f;

					if (speedPercent > 100)
					{
						speedPercent = 100;
					}
				}
			}
		}

		/// <summary>
		/// Seconds a pooled, unused enemy waits before DestroyMe runs.
		/// </summary>
		private float lifeTime = 60;

		public void StartAutoDestroy()
		{
			// Invoked by method name, so renaming DestroyMe breaks both this and StopAutoDestroy.
			Invoke("DestroyMe", lifeTime);
		}

		public void StopAutoDestroy()
		{
			CancelInvoke("DestroyMe");
		}

		/// <summary>
		/// Drops the object from the pool and from SpawnEnemy's tracking list before destroying it,
		/// so neither holds a destroyed object.
		/// </summary>
		public void DestroyMe()
		{
			SpawnEnemy.Current.Remove(this);
			Destroy(gameObject);
		}

		/// <summary>
		/// Yellow tint at double brightness, cleared after one second through CustomInvoke.
		/// </summary>
		private void PlayFXBurning()
		{
			if (!hasFxBurn)
			{
				hasFxBurn = true;
				var brightness = GetComponent<BrightnessShaderValue>();
				if (brightness)
				{
					brightness.SetMaterialColorValue(new Color(255 / 255f, 227 / 255f, 0 / 255f, 255 / 255f));
					brightness.SetMaterialBrightnessValue(2f);

					CustomInvoke(StopFXBurning, 1f);
				}
			}
		}

		private void StopFXBurning()
		{
			if (hasFxBurn)
			{
				hasFxBurn = false;
				var brightness = GetComponent<BrightnessShaderValue>();
				if (brightness)
				{
					brightness.SetMaterialColorValue(Color.white);
					brightness.SetMaterialBrightnessValue(1f);
				}
			}
		}

		/// <summary>
		/// Light-blue tint at 1.5 brightness for one second.
		/// </summary>
		private void PlayFXIce()
		{
			if (!hasFxIce)
			{
				hasFxIce = true;
				var brightness = GetComponent<BrightnessShaderValue>();
				if (brightness)
				{
					brightness.SetMaterialColorValue(new Color(113 / 255f, 230 / 255f, 255 / 255f, 255 / 255f));
					brightness.SetMaterialBrightnessValue(1.5f);

					CustomInvoke(StopFXIce, 1f);
				}
			}
		}

		private void StopFXIce()
		{
			if (hasFxIce)
			{
				hasFxIce = false;

				SetNormalFX();
			}
		}

		private void PlayFXFireRed()
		{
			
		}

		private void StopFXFireRed()
		{
			
		}

		private void PlayFXFireBlue()
		{
			
		}

		private void StopFXFireBlue()
		{
			
		}

		/// <summary>
		/// Raises brightness only and keeps whatever tint is already set.
		/// </summary>
		private void PlayFXBrightness()
		{
			if (!hasFxBrighness)
			{
				hasFxBrighness = true;
				var brightness = GetComponent<BrightnessShaderValue>();
				if (brightness)
				{
					brightness.SetMaterialBrightnessValue(2f);

					CustomInvoke(StopFXBrightness, 1f);
				}
			}
		}

		/// <summary>
		/// SetNormalFX also resets the color, so ending this clears any other tint still showing.
		/// </summary>
		private void StopFXBrightness()
		{
			if (hasFxBrighness)
			{
				hasFxBrighness = false;

				SetNormalFX();
			}
		}

		/// <summary>
		/// Green tint at double brightness for one second.
		/// </summary>
		private void PlayFXToxic()
		{
			if (!hasFxToxic)
			{
				hasFxToxic = true;
				var brightness = GetComponent<BrightnessShaderValue>();
				if (brightness)
				{
					brightness.SetMaterialColorValue(new Color(69 / 255f, 255 / 255f, 71 / 255f, 255 / 255f));
					brightness.SetMaterialBrightnessValue(2f);

					CustomInvoke(StopFXToxic, 1f);
				}
			}
		}

		private void StopFXToxic()
		{
			if (hasFxToxic)
			{
				hasFxToxic = false;

				SetNormalFX();
			}
		}

		private void SetNormalFX()
		{
			var brightness = GetComponent<BrightnessShaderValue>();
			if (brightness)
			{
				brightness.SetMaterialColorValue(Color.white);
				brightness.SetMaterialBrightnessValue(1f);
			}
		}

		/// <summary>
		/// Types not listed here do nothing.
		/// </summary>
		public void PlayDamageFX(DamageFXType damageFxType)
		{
			switch (damageFxType)
			{
				case DamageFXType.Burning:
					PlayFXBurning();
					break;
				case DamageFXType.Ice:
					PlayFXIce();
					break;
				case DamageFXType.FireRed:
					PlayFXFireRed();
					break;
				case DamageFXType.FireBlue:
					PlayFXFireBlue();
					break;
				case DamageFXType.Brightness:
					PlayFXBrightness();
					break;
				case DamageFXType.Toxic:
					PlayFXToxic();
					break;
			}
		}

		public void StopDamageFX(DamageFXType damageFxType)
		{
			switch (damageFxType)
			{
				case DamageFXType.Burning:
					StopFXBurning();
					break;
				case DamageFXType.Ice:
					StopFXIce();
					break;
				case DamageFXType.FireRed:
					StopFXFireRed();
					break;
				case DamageFXType.FireBlue:
					StopFXFireBlue();
					break;
				case DamageFXType.Brightness:
					StopFXBrightness();
					break;
				case DamageFXType.Toxic:
					StopFXToxic();
					break;
			}
		}

		/// <summary>
		/// Tire marks follow this transform at the current speed fraction; this needs the tween
		/// that StartRun has just created.
		/// </summary>
		private void StartAttachTail()
		{
			if (tailType == EffectKey.CarTires)
			{
				this.tiresMarks = SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.CarTires);
				this.tiresMarks.GetComponent<CareTiresController>().Init(this.transform, this.speedPercent / 100);
			}
		}

		/// <summary>
		/// Dropping the reference stops ChangeSpeedPercent from updating the stopped trail.
		/// </summary>
		private void StopTail()
		{
			if (tiresMarks)
			{
				tiresMarks.GetComponent<CareTiresController>().Stop();
				tiresMarks = null;
			}
		}
		/// <summary>
		/// The shadow copies the enemy's rotation and follows it at offset dolech; this is skipped
		/// when no shadow is assigned.
		/// </summary>
		void UpdateShadow()
		{
			if (shadow)
			{
				shadow.transform.position = this.transform.position + this.dolech;
				shadow.transform.rotation = this.transform.rotation;
			}

		}
	}
}
