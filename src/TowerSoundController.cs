/*
 * Adds tower-specific sounds to the unit sound setup. Awake runs the base setup first, then makes
 * child copies of the upgrade, hellfire and place prefabs. Each play method replays its copy when
 * the MiddleDelivery sound flag is on. The denied sound works differently: every Denied call makes
 * a new copy, then destroys it after its clip length if it plays, or at once when sound is off.
 */
using UnityEngine;

public class TowerSoundController : UnitSoundController
{
    public AudioSource upgradeStartSfxPrefab;
    public AudioSource hellfireStartSfxPrefab;
    public AudioSource placeSfxPrefab;
    public AudioSource deniedSfxPrefab;
    private AudioSource upgradeStartEfx;
    private AudioSource hellfireStartEfx;
    private AudioSource placeSfx;
    private AudioSource deniedSfx;

    protected override void Awake()
    {
        base.Awake();

        upgradeStartEfx = Instantiate(upgradeStartSfxPrefab);
        upgradeStartEfx.transform.parent = this.transform;

        hellfireStartEfx = Instantiate(hellfireStartSfxPrefab);
        hellfireStartEfx.transform.parent = this.transform;

        placeSfx = Instantiate(placeSfxPrefab);
        placeSfx.transform.parent = this.transform;
    }

    public void StartUpgrade()
    {
        if (upgradeStartEfx != null && Middle.MiddleDelivery.Instance.Sound)
        {
            upgradeStartEfx.Play();
        }
    }

    public void HellfireStart()
    {
        if (hellfireStartEfx != null && Middle.MiddleDelivery.Instance.Sound)
        {
            hellfireStartEfx.Play();
        }
    }

    public void Place()
    {
        if (placeSfx != null && Middle.MiddleDelivery.Instance.Sound)
        {
            placeSfx.Play();
        }
    }

    public void Denied()
    {
        deniedSfx = Instantiate(deniedSfxPrefab);
        if (deniedSfx != null && Middle.MiddleDelivery.Instance.Sound)
        {
            deniedSfx.Play();
            // Delaying the destroy by the clip length lets the sound finish before its object is
            // removed.
            Destroy(deniedSfx.gameObject, deniedSfx.clip.length);
        }
        else if (deniedSfx != null)
        {
            Destroy(deniedSfx.gameObject);
        }
    }
}
