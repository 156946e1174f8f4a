/*
 * Replaces the base Awake without calling it. Attack sound copies go under this object's parent
 * when there is one, or under this object otherwise. The cached sound flags stay false until the
 * first Update reads Config.
 */
using UnityEngine;

public class TowerEffectSoundController : UnitSoundController
{
    protected override void Awake()
    {
        this.attackEfx = new AudioSource[attackEfxPrefab.Length];
        for (int i = 0; i < attackEfxPrefab.Length; i++)
        {
            this.attackEfx[i] = Instantiate(attackEfxPrefab[i]);
            if (transform.parent != null)
            {
                this.attackEfx[i].transform.parent = transform.parent;
            }
            else
            {
                this.attackEfx[i].transform.parent = this.transform;
            }
        }
    }
}
