/*
 * Acts as a shared event hub between game code and platform services such as purchases, ads,
 * analytics, leaderboards and achievements. Listeners subscribe to the UnityEvent fields, and
 * other code invokes them. Where an event needs data, the caller first writes it into a public
 * field, and the listener reads that field when it is invoked. The one instance comes from the
 * plain Singleton base rather than from a scene component, so listeners are attached in code, not
 * in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlatformEvent : Singleton<PlatformEvent>

{
    public int misionId;

    /// <summary>
    /// analyticValue and the analytic name strings hold the arguments for the analytic events.
    /// Nothing in this class sets them, so callers fill them in before invoking analyticView or
    /// analyticEvent.
    /// </summary>
    public long analyticValue;
    public int killEnemyCount;
    public UnityEvent initInAppPurchase = new UnityEvent();
    public UnityEvent restoreInAppPurchase = new UnityEvent();

    public UnityEvent buyRemoveAds = new UnityEvent();
    public UnityEvent buyAll = new UnityEvent();
    public UnityEvent buyUpdate1items = new UnityEvent();
    public UnityEvent buyWeaponGravityField = new UnityEvent();

    public UnityEvent buyTower8 = new UnityEvent();
    public UnityEvent buyTower9 = new UnityEvent();
    public UnityEvent buyTower10 = new UnityEvent();
    public UnityEvent buyTower11 = new UnityEvent();
    public UnityEvent buyTower12 = new UnityEvent();
    public UnityEvent buyTower13 = new UnityEvent();
    public UnityEvent buyMission = new UnityEvent();

    public UnityEvent hideBannerAds = new UnityEvent();
    public UnityEvent showBannerAds = new UnityEvent();
    public UnityEvent showInterstitalAds = new UnityEvent();

    public UnityEvent analyticView = new UnityEvent();
    public UnityEvent analyticEvent = new UnityEvent();
    public UnityEvent analyticEventStartGame = new UnityEvent();

    public string analyticViewname = string.Empty;
    public string analyticCataloryName = string.Empty;
    public string analyticActionName = string.Empty;
    public string analyticLabelName = string.Empty;
    public string analyticKeyName = string.Empty;
    public string analyticValName = string.Empty;

    public UnityEvent openLeaderboard = new UnityEvent();
    public UnityEvent openAchievement = new UnityEvent();

    public UnityEvent unlockAchievementKillEnemy500 = new UnityEvent();
    public UnityEvent unlockAchievementKillEnemy5000 = new UnityEvent();
    public UnityEvent unlockAchievementKillEnemy10000 = new UnityEvent();
    public UnityEvent unlockAchievementKillEnemy15000 = new UnityEvent();
    public UnityEvent unlockAchievementKillEnemy20000 = new UnityEvent();
    public UnityEvent unlockAchievementKillEnemy25000 = new UnityEvent();
    public UnityEvent unlockAchievementKillEnemy30000 = new UnityEvent();

    public UnityEvent unlockAchievementStar10 = new UnityEvent();
    public UnityEvent unlockAchievementStar30 = new UnityEvent();
    public UnityEvent unlockAchievementStar60 = new UnityEvent();
    public UnityEvent unlockAchievementStar100 = new UnityEvent();

    public UnityEvent submitKillEnemy = new UnityEvent();

    /// <summary>
    /// The map id is stored before Invoke, so buyMission listeners read the new value from misionId
    /// during the call.
    /// </summary>
    public void BuyArea(int mapId)
    {
        misionId = mapId;
        buyMission.Invoke();
    }

    /// <summary>
    /// Same order as BuyArea: killEnemyCount is updated first so submitKillEnemy listeners see the
    /// count passed here.
    /// </summary>
    public void SubmitKillEnemy(int count)
    {
        killEnemyCount = count;
        submitKillEnemy.Invoke();
    }
}
