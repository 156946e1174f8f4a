/*
 * Pools bullets in lists indexed by tower id and then level, sized from TowerParameter in Awake.
 * Get reuses the most recently pooled bullet or loads its prefab from Resources, and tracks every
 * new instance in tempList. Push hides a bullet at once but makes it reusable only half a second
 * later. Pooled bullets start their auto-destroy timer, and DestroyMe calls Remove to drop them
 * from both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
	public class SpawnBullet : MonoBehaviour 
	{
        public static SpawnBullet Current { get; set; }
        public bool inUsed;

        List<List<List<BulletController>>> pool = new List<List<List<BulletController>>>();

        public List<GameObject> tempList = new List<GameObject>();

        void Awake()
        {
            Current = this;
            this.ResetPool();
        }

        void ResetPool()
        {
            pool.Clear();
            for(int i=0; i < Parameter.TowerParameter.Instance.GetNumberOfTower();i++) {
                pool.Add(new List<List<BulletController>>());
                for(int j=0; j <Parameter.TowerParameter.Instance.GetNumberOfLevel();j++) {
                    pool[i].Add(new List<BulletController>());
                }
            }
        }
		
        public BulletController Get(int id, int level)
        {
            this.inUsed = true;
            BulletController bullet = null;
            if(id < Parameter.TowerParameter.Instance.GetNumberOfTower() && level < Parameter.TowerParameter.Instance.GetNumberOfLevel()) {
                if(pool[id][level].Count == 0) {
                    string prefabName = GeneralVariable.PrefabName.Instance.GetBulletPrefabName(id, level);
                    bullet = (Instantiate(Resources.Load(prefabName)) as GameObject).GetComponent<BulletController>();
                    tempList.Add(bullet.gameObject);
                } else {
                    // Takes from the end of the list, so removal does not shift other items.
                    int index = pool[id][level].Count - 1;
                    bullet = pool[id][level][index];
                    pool[id][level].RemoveAt(index);
                    // Cancels the lifetime timer started when the bullet was pushed.
                    bullet.StopAutoDestroy();
                }
            }
            this.inUsed = false;
            bullet.gameObject.transform.parent = this.transform;
            // Clearing inPool lets its trigger callbacks act again.
            bullet.inPool = false;
            return bullet;
        }
		
		public void Push(BulletController bullet, int id, int level)
        {
            StartCoroutine(IEPushBullet(bullet, id, level));
		}

        public IEnumerator IEPushBullet(BulletController bullet, int id, int level)
        {
            bullet.transform.DOKill();
            bullet.gameObject.SetActive(false);
            // During this wait the bullet is neither active nor in the pool, so Get cannot hand it
            // out.
            yield return new WaitForSeconds(0.5f);
            this.pool[id][level].Add(bullet);
            bullet.inPool = true;
            bullet.StartAutoDestroy();
        }

        public void Clear()
        {
            pool.Clear();
        }
        public void Remove(BulletController bullet)
        {
            pool[bullet.id][bullet.level].Remove(bullet);
            tempList.Remove(bullet.gameObject);
        }

        public void ReInsertPool()
        {
            // Returns every active bullet created here; inactive ones are already pooled or on
            // their way there.
            foreach(GameObject bullet in tempList) {
                if(bullet.activeSelf) {
                    BulletController bulletController = bullet.GetComponent<BulletController>();
                    bulletController.ReturnPool();
                }
            }
        }

        public void Reload()
        {
            ReInsertPool();
        }
	}
}
