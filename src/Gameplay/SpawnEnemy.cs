/*
 * Spawns and recycles enemies. StartWave reads a wave's schedule from GameData and starts one
 * delayed coroutine per entry. Each coroutine takes an EnemyController from a per-id pool, or
 * loads the prefab from Resources, and starts it running. On the wave's final entry, it either
 * flags the battle's last enemy or shows the next-wave button. Returned enemies are deactivated at
 * once and re-pooled half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GeneralVariable;

namespace Gameplay
{
	public class SpawnEnemy : SingletonMonoBehaviour<SpawnEnemy>
	{
		public static SpawnEnemy Current { get; set; }

		private int count;

		private List<GameObject> listEnemyPrefab = new List<GameObject>();

		/// <summary>
		/// One list of inactive enemies per enemy id, sized in Awake from the parameter table.
		/// </summary>
		List<List<EnemyController>> pool = new List<List<EnemyController>>();
		
		/// <summary>
		/// Every enemy instantiated here, whether active or pooled; ReInsertPool walks it to recall
		/// enemies still on the field.
		/// </summary>
		public List<GameObject> tempList = new List<GameObject>();

		private void Awake()
		{
			Current = this;
			ResetPool();
		}

		private void ResetPool()
		{
			pool.Clear();

			for (int i = 0; i < Parameter.EnemyParameter.Instance.GetNumberOfEnemy(); i++)
			{
				pool.Add(new List<EnemyController>());
			}
		}
		public void StartWave(int wave)
		{
			var list = GameData.Instance.GetListEnemyWithWave(wave);

			var n = list.Count;

			// A positive test limit below the wave size shortens the wave: a limit of 3 on a
			// 10-enemy wave spawns only the first 3.
			if (Singleton<TestConfig>.Instance.NumberEnemyOneWave > 0 && Singleton<TestConfig>.Instance.NumberEnemyOneWave < n)
			{
				n = Singleton<TestConfig>.Instance.NumberEnemyOneWave;
			}

			for (var i = 0; i < n; i++)
			{
				bool lastEnemyInBattle = false;
				bool lastEnemyInWave = false;
				var enemyData = list[i];

				var time = enemyData.time;
				var id = enemyData.id;
				var gate = enemyData.gate;

				// All entries start together and each waits its own delay, so the entry at the end
				// of the list decides, not necessarily the latest to spawn.
				if (i + 1 == n)
				{
					if (wave + 1 >= GameData.Instance.TotalWave)
					{
						lastEnemyInBattle = true;
					}
					else
					{
						lastEnemyInWave = true;
					}
				}

				StartCoroutine(Spawn(wave, time, id, GameData.Instance.BattleLevel, gate, lastEnemyInBattle, lastEnemyInWave));
			}
		}

		IEnumerator Spawn(int wave, int time, int id, BattleLevel level, int gate, bool lastEnemyInBattle, bool lastEnemyInWave)
		{
			yield return new WaitForSeconds(time / 1000f);

			var enemy = this.Get(id);
			enemy.StartRun(id, (int)level, gate);

			if (lastEnemyInBattle)
			{
				GameData.Instance.IsLastEnemy = lastEnemyInBattle;
			}

			if (lastEnemyInWave)
			{
				GameplayManager.Current.ShowStartWaveButton(IsFlyEnemyInWave(wave + 1));
			}
		}

		internal bool IsFlyEnemyInWave(int wave)
		{
			if (wave >= (GameData.Instance.TotalWave))
			{
				return false;
			}

			var flyEnemy = false;
			var list = GameData.Instance.GetListEnemyWithWave(wave);

			foreach (var enemyData in list)
			{
				var idEnemy = enemyData.id;
				var enemyParameter = Parameter.EnemyParameter.Instance.GetEnemyParameter(idEnemy, 0);
				if (enemyParameter.isAir)
				{
					flyEnemy = true;
				}
			}

			return flyEnemy;
		}

		/// <summary>
		/// Returns null for an id outside the parameter table. Otherwise it reuses the most
		/// recently pooled enemy or instantiates one, reparents it here, cancels its auto-destroy
		/// and names it uniquely from the running count.
		/// </summary>
		EnemyController Get(int id)
		{
			if (id < 0 || id >= Parameter.EnemyParameter.Instance.GetNumberOfEnemy())
			{
				return null;
			}

			EnemyController enemy;

			if (pool[id].Count == 0)
			{
				string enemyName = "Enemys/enemy_" + id;
				GameObject enemyObj = (GameObject)Instantiate(Resources.Load(enemyName));
				enemy = enemyObj.GetComponent<EnemyController>();
				this.tempList.Add(enemy.gameObject);
			}
			else
			{
				var lastIndex = pool[id].Count - 1;
				enemy = pool[id][lastIndex];
				pool[id].RemoveAt(lastIndex);
				enemy.gameObject.SetActive(true);
			}

			enemy.gameObject.transform.parent = transform;
			enemy.StopAutoDestroy();
			enemy.gameObject.name = "Enemy_" + id + "_" + (count++);

			return enemy;
		}

		public void Push(EnemyController enemy, int id)
		{
			StartCoroutine(IEPushEnemy(enemy, id));
		}

		/// <summary>
		/// Deactivates at once so the enemy stops updating, but pools it only after 0.5 seconds; an
		/// id beyond the pool size is not pooled.
		/// </summary>
		public IEnumerator IEPushEnemy(EnemyController enemy, int id)
		{
			enemy.gameObject.SetActive(false);

			yield return new WaitForSeconds(0.5f);
			if (id < this.pool.Count)
			{
				this.pool[id].Add(enemy);
			}
		}

		/// <summary>
		/// Removes the per-id lists themselves, not just their contents.
		/// </summary>
		public void Clear()
		{
			this.pool.Clear();
		}

		/// <summary>
		/// Also stops any IEPushEnemy still waiting, so those enemies are not pooled.
		/// </summary>
		public void StopWave()
		{
			StopAllCoroutines();
		}

		public void ReInsertPool()
		{
			foreach (var obj in tempList)
			{
				if (obj.activeSelf)
				{
					var enemy = obj.GetComponent<EnemyController>();
					enemy.ReturnPool();
				}
			}		
		}
		/// <summary>
		/// Cancels pending spawns first, then sends every active enemy back to the pool.
		/// </summary>
		public void Reload()
		{
			StopWave();
			ReInsertPool();
		}

        /// <summary>
        /// Called from EnemyController.DestroyMe so a destroyed object is no longer pooled or
        /// tracked.
        /// </summary>
        internal void Remove(EnemyController enemyController)
        {
			this.pool[enemyController.enemy.id].Remove(enemyController);
			this.tempList.Remove(enemyController.gameObject);
		}
    }
}
