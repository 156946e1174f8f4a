/*
 * Pools BuildTowerFilled objects, starting from one scene instance that is also the pool's first
 * item. Get takes the first pooled item, or clones that instance when the pool is empty, and
 * activates it. Push moves an item off-screen, deactivates it and returns it to the pool. tempList
 * records every object made, so Reload can push back any that are not already pooled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay{
    public class PoolFilled : SingletonMonoBehaviour<PoolFilled>
	{
		public static PoolFilled Current { get; set; }
		public BuildTowerFilled builTowerFilled;
		public List<BuildTowerFilled> pool = new List<BuildTowerFilled>();
		private Vector3 inactivePosition = new Vector3(-2000, 0 , 0);
		public List<GameObject> tempList = new List<GameObject>(); 
		
		private void Awake()
		{
			Current = this;
			Init();
		}
		
		private void Init()
		{
			pool.Clear();
			builTowerFilled.transform.position = inactivePosition;
			pool.Add(builTowerFilled);
			if(!tempList.Contains(builTowerFilled.gameObject)){
				tempList.Add(builTowerFilled.gameObject);
			}
		}
		
		public BuildTowerFilled Get() 
		{
			if(pool.Count == 0) {
				// Instantiate copies builTowerFilled as it is now, and that object may itself be
				// handed out and in use.
				GameObject obj = Instantiate(builTowerFilled.gameObject);
				obj.transform.SetParent(transform);
				pool.Add(obj.GetComponent<BuildTowerFilled>());
				if(!tempList.Contains(obj)){
					tempList.Add(obj);
				}
			}
			
			BuildTowerFilled item = pool[0];
			item.gameObject.SetActive(true);
			pool.Remove(item);
			return item;
		}
		
		public void Push(BuildTowerFilled item)
		{
			item.transform.position = inactivePosition;
			item.gameObject.SetActive(false);
			pool.Add(item);
		}

		public void Reload(){
			foreach(var item in tempList){
				BuildTowerFilled buildTowerFilled = item.GetComponent<BuildTowerFilled>();
				if(item && !pool.Contains(buildTowerFilled)){
					Push(buildTowerFilled);
				}
			}
		}
	}
}
