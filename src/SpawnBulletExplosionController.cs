/*
 * Pools explosion effects with one list per prefab in effectExplosionsFrefab; the list index is
 * the id used by GetExplosion and Push. GetExplosion reuses the last pooled effect or instantiates
 * the prefab under this object, tracking new ones in tempList, and activates the result.
 * BulletExplosionController.ReturnPool puts the effect back.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnBulletExplosionController : SingletonMonoBehaviour<SpawnBulletExplosionController> {

	public List<Gameplay.BulletExplosionController> effectExplosionsFrefab = new List<Gameplay.BulletExplosionController>();
	public List<List<Gameplay.BulletExplosionController>> poolEffectExplosion = new List<List<Gameplay.BulletExplosionController>>();

	public List<GameObject> tempList = new List<GameObject>();

	void Awake()
	{
		poolEffectExplosion.Clear();
		for(int i=0; i < effectExplosionsFrefab.Count; i++){
			poolEffectExplosion.Add (new List<Gameplay.BulletExplosionController>());
		}
	}

	public GameObject GetExplosion(int id)
	{
        GameObject effect = null;
		
        if(id < poolEffectExplosion.Count) {
            if(poolEffectExplosion[id].Count == 0) {
				effect = Instantiate(effectExplosionsFrefab[id].gameObject);
                effect.gameObject.transform.parent = this.transform;
				tempList.Add(effect);
            } else {
                int lastIndex = poolEffectExplosion[id].Count - 1;
                effect = poolEffectExplosion[id][lastIndex].gameObject;
                poolEffectExplosion[id].RemoveAt(lastIndex);
            }
        }
        effect.gameObject.SetActive(true);
		return effect;
	}

	public void Push(Gameplay.BulletExplosionController effect)
	{
        // An effect whose id has no pool list is dropped instead of stored.
        if(effect.id < poolEffectExplosion.Count) {
		    poolEffectExplosion[effect.id].Add(effect);
        }
	}
	
    public void ReInsertPool()
    {
        // Sends every still active effect back to its pool.
        foreach(GameObject effect in tempList) {
            if(effect.activeSelf) {
                Gameplay.BulletExplosionController effectController = effect.GetComponent<Gameplay.BulletExplosionController>();
                effectController.ReturnPool();
            }
        }
    }
	
	public void Reload()
	{
        ReInsertPool();
	}
}
