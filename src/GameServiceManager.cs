/*
 * Tracks the player's total enemy kills and turns that total into score submissions and
 * achievement unlocks. The constructor loads the saved count. Callers change KillEnemyCount and
 * then call HandleKillEnemyCount, which saves the count, submits it through PlatformEvent and
 * fires the unlock event for every threshold the count has reached.
 */
using UnityEngine;

public class GameServiceManager : Singleton<GameServiceManager>
{
    private int killEnemyCount;
    public int KillEnemyCount
    {
        get
        {
            return killEnemyCount;
        }
        set
        {
            killEnemyCount = value;
        }
    }

    /// <summary>
    /// Ascending kill thresholds; each index selects the matching event in
    /// UnlockAchievementKillEnemy, so a new entry needs a new case there.
    /// </summary>
    private int[] requirementKillEnemy = new int[]
    {
        500,
        5000,
        10000,
        15000,
        20000,
        25000,
        30000
    };

    public GameServiceManager()
    {
        killEnemyCount = Data.ReadWriteData.Instance.ReadKillEnemyCount();
    }

    public void HandleKillEnemyCount()
    {
        Data.ReadWriteData.Instance.WriteKillEnemyCount(killEnemyCount);
        Singleton<PlatformEvent>.Instance.SubmitKillEnemy(killEnemyCount);

        // Every reached tier fires on each call, not only newly crossed ones: a count of 12000
        // fires indices 0, 1 and 2 again every time.
        for (int i = 0; i < requirementKillEnemy.Length; i++)
        {
            if (killEnemyCount >= requirementKillEnemy[i])
            {
                UnlockAchievementKillEnemy(i);
            }
        }
    }

    /// <summary>
    /// The level is the array index; any index without a case falls to default and fires nothing.
    /// </summary>
    private void UnlockAchievementKillEnemy(int level)
    {
        switch (level)
        {
            case 0:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy500.Invoke();
                break;
            case 1:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy5000.Invoke();
                break;
            case 2:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy10000.Invoke();
                break;
            case 3:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy15000.Invoke();
                break;
            case 4:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy20000.Invoke();
                break;
            case 5:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy25000.Invoke();
                break;
            case 6:
                Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy30000.Invoke();
                break;
            default:
                break;
        }
    }
}
