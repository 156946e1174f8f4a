/*
 * Base sound component for units. Awake makes a child copy of each attack sound prefab,
 * PlayAttackEfx plays one at random, and Update watches the Config sound flag. Volume is full or
 * zero to follow that flag. It is applied to all copies only when the flag changes, and to a
 * single copy each time that copy is played.
 */
using UnityEngine;

public class UnitSoundController : MonoBehaviour
{
    public AudioSource[] attackEfxPrefab;
    protected AudioSource[] attackEfx;
    private bool lastSoundValue;
    private bool currentSoundValue;

    #region Initialization

    protected virtual void Awake()
    {
        this.attackEfx = new AudioSource[attackEfxPrefab.Length];
        for (int i = 0; i < attackEfxPrefab.Length; i++)
        {
            this.attackEfx[i] = Instantiate(attackEfxPrefab[i]);
            this.attackEfx[i].transform.parent = this.transform;
        }

        // Both flags start equal, so the first Update does not reapply volumes unless the setting
        // has changed since Awake.
        currentSoundValue = Middle.Config.Instance.Sound;
        lastSoundValue = currentSoundValue;
    }

    #endregion Initialization

    #region Manage

    public void PlayAttackEfx()
    {
        if (attackEfx.Length == 0)
        {
            return;
        }
        int i = UnityEngine.Random.Range(0, attackEfx.Length);
        if (attackEfx[i] != null)
        {
            attackEfx[i].Play();
            // Setting the volume on every play means the chosen copy follows the current flag even
            // between flag changes.
            attackEfx[i].volume = (currentSoundValue ? 1 : 0);
        }
    }

    public void StopAttackEfx()
    {
        foreach (AudioSource audio in attackEfx)
        {
            audio.Stop();
        }
    }

    #endregion Manage

    #region Unity Method

    protected virtual void Update()
    {
        if (attackEfx == null)
        {
            return;
        }
        currentSoundValue = Middle.Config.Instance.Sound;
        if (currentSoundValue != lastSoundValue)
        {
            foreach (AudioSource audio in attackEfx)
            {
                audio.volume = (currentSoundValue ? 1 : 0);
            }
        }

        lastSoundValue = currentSoundValue;
    }

    #endregion Unity Method
}
