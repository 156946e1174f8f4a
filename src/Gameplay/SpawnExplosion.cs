/*
 * Pools explosion objects in two sets: a flat list of aircraft-rocket explosions, and bullet
 * explosions indexed by tower id and then by level, sized in Awake from TowerParameter. Getters
 * reuse a pooled object when one exists and otherwise load a prefab from Resources; Push methods
 * deactivate the object and store it. Current is set in Awake so RocketExplosion and others can
 * return objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    public class SpawnExplosion : MonoBehaviour
    {
        public static SpawnExplosion Current { get; set; }

        private List<GameObject> poolAirCraftRocketExplosion = new List<GameObject>();

        List<List<List<ExplosionController>>> poolBulletExplosion = new List<List<List<ExplosionController>>>();

        private void Awake()
        {
            Current = this;
            poolBulletExplosion.Clear();

            for (int i = 0; i < Parameter.TowerParameter.Instance.GetNumberOfTower(); i++)
            {
                poolBulletExplosion.Add(new List<List<ExplosionController>>());

                for (int j = 0; j < Parameter.TowerParameter.Instance.GetNumberOfLevel(); j++)
                {
                    poolBulletExplosion[i].Add(new List<ExplosionController>());
                }
            }
        }

        #region  AirCraftRocket Explosion
        public void PushAirCraftRocketExplosion(GameObject explosion)
        {
            explosion.SetActive(false);
            poolAirCraftRocketExplosion.Add(explosion);
        }

        /// <summary>
        /// Takes from the front of the list, so the earliest pushed explosion is reused first, and
        /// reactivates it.
        /// </summary>
        public GameObject GetAirCraftRocketExplosion()
        {
            GameObject explosion = null;

            if (poolAirCraftRocketExplosion.Count > 0)
            {
                explosion = poolAirCraftRocketExplosion[0];
                poolAirCraftRocketExplosion.RemoveAt(0);
                explosion.SetActive(true);
            }
            else
            {
                string prefabName = GeneralVariable.PrefabName.Instance.GetAirCraftRocketExplosion();
                explosion = (GameObject)Instantiate(Resources.Load(prefabName));
            }

            return explosion;
        }
        #endregion

         #region  Bullet Explosion
        /// <summary>
        /// Returns null when id or level is out of range. The prefab index stays 0 for every tower,
        /// so all towers load the same prefab. A reused object is returned still inactive, as Push
        /// deactivated it.
        /// </summary>
        public ExplosionController GetBulletExplosion(int id, int level)
        {
            ExplosionController explosion = null;

            if (id < Parameter.TowerParameter.Instance.GetNumberOfTower() && level < Parameter.TowerParameter.Instance.GetNumberOfLevel())
            {
                if (poolBulletExplosion[id][level].Count == 0)
                {
                    int explosionNoForTower = 0;

                    if (id == 0 || id == 5)
                    {
                        explosionNoForTower = 0;
                    }

                    string prefabName = GeneralVariable.PrefabName.Instance.GetExplosionPrefabName(explosionNoForTower);
                    explosion = ((GameObject)Instantiate(Resources.Load(prefabName))).GetComponent<ExplosionController>();
                }
                else
                {
                    explosion = poolBulletExplosion[id][level][0];
                    poolBulletExplosion[id][level].Remove(explosion);
                }
            }

            return explosion;
        }

        /// <summary>
        /// No range check here: id and level must fit the pool built in Awake, or the indexer
        /// throws.
        /// </summary>
        public void PushBulletExplosion(ExplosionController explosion, int id, int level)
        {
            explosion.gameObject.SetActive(false);
            poolBulletExplosion[id][level].Add(explosion);
        }
        #endregion

    }
}
