/*
 * Adds explosion sounds to the unit sound setup. Awake builds the base attack sounds first, then
 * makes a child copy of each explosion prefab. ExplosionEfx plays one copy chosen at random, and
 * Update keeps every copy at full volume or silent to follow the MiddleDelivery sound flag.
 */
using UnityEngine;

public class BulletSoundController : UnitSoundController
{
    public AudioSource[] sfxExplosionPrefab;
    public AudioSource[] sfxExplosion;

    protected override void Awake()
    {
        base.Awake();
        sfxExplosion = new AudioSource[sfxExplosionPrefab.Length];
        for (int i = 0; i < sfxExplosionPrefab.Length; i++)
        {
            sfxExplosion[i] = Instantiate(sfxExplosionPrefab[i]);
            sfxExplosion[i].transform.parent = this.transform;
        }
    }

    public void ExplosionEfx()
    {
        if (sfxExplosion.Length == 0)
        {
            return;
        }
        // Range with int bounds excludes the upper bound, so with three copies i is 0, 1 or 2.
        int i = UnityEngine.Random.Range(0, sfxExplosion.Length);
        if (sfxExplosion[i] != null && Middle.MiddleDelivery.Instance.Sound)
        {
            sfxExplosion[i].Play();
        }
    }

    protected override void Update()
    {
        base.Update();
        UpdateVolume();
    }

    private void UpdateVolume()
    {
        float val = (Middle.MiddleDelivery.Instance.Sound ? 1 : 0);
        for (int i = 0; i < sfxExplosion.Length; i++)
        {
            sfxExplosion[i].volume = val;
        }
    }
}
