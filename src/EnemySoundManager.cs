/*
 * Plays death and spawn sounds for enemies and bosses through the static Current reference, which
 * each instance sets in Awake, so the one that woke last serves all callers. Each play method
 * picks one AudioSource at random from its array. It plays that source only if the source is not
 * null, is not already playing and the MiddleDelivery sound flag is on.
 */
using UnityEngine;

public class EnemySoundManager : MonoBehaviour
{
    public AudioSource[] enemyDead;
    public AudioSource[] bossDead;
    public AudioSource[] bossDeathVoice;
    public AudioSource[] bossSpawn;

    public static EnemySoundManager Current { get; set; }

    private void Awake()
    {
        Current = this;
    }

    public void PlayDeadEfx(bool isBoss)
    {
        if (isBoss)
        {
            BossDead();
        }
        else
        {
            EnemyDead();
        }
    }

    private void EnemyDead()
    {
        // Expects a non-empty array; the exclusive upper bound keeps i inside it.
        int i = Random.Range(0, enemyDead.Length);
        if (enemyDead[i] != null && !enemyDead[i].isPlaying && Middle.MiddleDelivery.Instance.Sound)
        {
            enemyDead[i].Play();
        }
    }

    private void BossDead()
    {
        int i = Random.Range(0, bossDead.Length);
        if (bossDead[i] != null && !bossDead[i].isPlaying && Middle.MiddleDelivery.Instance.Sound)
        {
            bossDead[i].Play();
        }
        // Vibration depends only on its own flag, so it still happens when sound is off.
        if (Middle.MiddleDelivery.Instance.Vibation)
        {
            Handheld.Vibrate();
        }
    }

    public void BossDeathVoice()
    {
        int i = Random.Range(0, bossDeathVoice.Length);
        if (bossDeathVoice[i] != null && !bossDeathVoice[i].isPlaying && Middle.MiddleDelivery.Instance.Sound)
        {
            bossDeathVoice[i].Play();
        }
    }

    public void BossSpawn(bool isBoss)
    {
        if (!isBoss)
            return;

        int i = Random.Range(0, bossSpawn.Length);
        if (bossSpawn[i] != null && !bossSpawn[i].isPlaying && Middle.MiddleDelivery.Instance.Sound)
        {
            bossSpawn[i].Play();
        }
    }
}
