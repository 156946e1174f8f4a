/*
 * Pools tower objects in lists indexed by tower id and then by level, sized in Awake from the
 * counts in TowerParameter. Get reuses the last pooled tower for that pair, reactivating it and
 * stopping its auto-destroy, or otherwise loads and instantiates the prefab named for the pair. An
 * id or level out of range returns null. Push deactivates a tower, stores it and starts its
 * auto-destroy, and tempList tracks every instantiated tower so ReInsertPool can tell each active
 * one to return itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay{
	public class SpawnTower : MonoBehaviour {
		public static SpawnTower Current { get; set; }
		
		List<List<List<TowerController>>> pool = new List<List<List<TowerController>>>();

		public List<GameObject> tempList = new List<GameObject>(); 
		
		private void Awake()
		{
			Current = this;
			pool.Clear();
			for(int i = 0 ; i < Parameter.TowerParameter.Instance.GetNumberOfTower(); i++){
				pool.Add(new List<List<TowerController>>());
				for(int j = 0 ; j < Parameter.TowerParameter.Instance.GetNumberOfLevel(); j++){
					pool[i].Add(new List<TowerController>());
				}
			}
		}
		
		public TowerController Get(int id, int level)
		{
			TowerController tower = null;
			if(id < Parameter.TowerParameter.Instance.GetNumberOfTower() && level < Parameter.TowerParameter.Instance.GetNumberOfLevel()){
				if(pool[id][level].Count == 0){
					string prefabName = GeneralVariable.PrefabName.Instance.GetTowerPrefabName(id, level);
					tower = (Instantiate(Resources.Load(prefabName)) as GameObject).GetComponent<TowerController>();
					tempList.Add(tower.gameObject);
					tower.gameObject.transform.parent = transform;
				}
				else{
					// If taking from the pool throws, a fresh instance is loaded the same way as
					// for an empty list.
					try{
						// Taking from the end of the list makes the pool last-in, first-out.
						int index = pool[id][level].Count - 1;
						tower = pool[id][level][index];
						pool[id][level].RemoveAt(index);
						tower.gameObject.SetActive(true);
						tower.StopAutoDestroy();
					}catch(System.Exception){
						string prefabName = GeneralVariable.PrefabName.Instance.GetTowerPrefabName(id, level);
						tower = (Instantiate(Resources.Load(prefabName)) as GameObject).GetComponent<TowerController>();
						tempList.Add(tower.gameObject);
						tower.gameObject.transform.parent = transform;
					}
				}
			}
			return tower;
		}
		
		public void Push(TowerController tower, int id, int level)
		{
			tower.gameObject.SetActive(false);
			pool[id][level].Add(tower);	
			tower.StartAutoDestroy();
		}

		public void SpawnTowerNow(int id, int level){
			Get(id, level);
		}

		public void Clear(){
			pool.Clear();
		}

		public void ReInsertPool(){
			foreach(GameObject item in tempList){
				TowerController tower = item.GetComponent<TowerController>();
				if(item.activeSelf){
					tower.ReturnPool();
				}
			}
		}

		public void Reload(){
			ReInsertPool();
		}

		internal void Remove(TowerController tower)
		{
			// The tower's own id and level locate its list, and dropping it from tempList keeps
			// ReInsertPool from reaching it.
			pool[tower.tower.id][tower.tower.level].Remove(tower);
			tempList.Remove(tower.gameObject);
		}
	}
}
