/*
 * Connects to Google Play Games and serves achievement and leaderboard requests raised through
 * PlatformEvent. Awake keeps one persistent instance. Start subscribes the handlers and connects
 * automatically unless a stored flag says the player cancelled sign-in. A cancelled connection
 * sets that flag; opening the achievements or leaderboard screen clears it and connects first, so
 * the screen opens only on a later request once connected. Each kill threshold event unlocks its
 * own achievement ID, and kill totals go to one leaderboard.
 */
using UnityEngine;

public class PlayGamesServices : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key: set to 1 after the player cancels sign-in, which blocks auto-connect; 0 or
    /// missing lets Start connect.
    /// </summary>
    private const string KEY_USER_CANCELED = "user_canceled";

    private const string LEADERBOARD_NAME = "leaderboard_name";
    private const string LEADERBOARD_ID = "leaderboard_id";
    private const string PIE_GIFT_ID = "pie_gift_id";

    /// <summary>
    /// One achievement ID per kill threshold in GameServiceManager, from 500 through 30000.
    /// </summary>
    private const string ACHIEVEMENT_KILL_ENEMY_500_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_500_ID";
    private const string ACHIEVEMENT_KILL_ENEMY_5000_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_5000_ID";
    private const string ACHIEVEMENT_KILL_ENEMY_10000_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_10000_ID";
    private const string ACHIEVEMENT_KILL_ENEMY_15000_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_15000_ID";
    private const string ACHIEVEMENT_KILL_ENEMY_20000_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_20000_ID";
    private const string ACHIEVEMENT_KILL_ENEMY_25000_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_25000_ID";
    private const string ACHIEVEMENT_KILL_ENEMY_30000_ID = "YOUR_ACHIEVEMENT_KILL_ENEMY_30000_ID";

    /// <summary>
    /// Used both to submit the kill total and to open the leaderboard screen.
    /// </summary>
    private const string LEADERBOARD_KILL_ENEMY_ID = "YOUR_LEADERBOARD_KILL_ENEMY_ID";

    public static PlayGamesServices Instance
    {
        get;
        set;
    }

    private void Awake()
    {
        // A later copy destroys its own GameObject, leaving the first instance in charge.
        if (Instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void Start()
    {
        Singleton<PlatformEvent>.Instance.openAchievement.AddListener(ShowAchievementsUI);
        Singleton<PlatformEvent>.Instance.openLeaderboard.AddListener(ShowLeaderBoardsUI);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy500.AddListener(UnlockAchievementKillEnemy500);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy5000.AddListener(UnlockAchievementKillEnemy5000);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy10000.AddListener(UnlockAchievementKillEnemy10000);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy15000.AddListener(UnlockAchievementKillEnemy15000);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy20000.AddListener(UnlockAchievementKillEnemy20000);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy25000.AddListener(UnlockAchievementKillEnemy25000);
        Singleton<PlatformEvent>.Instance.unlockAchievementKillEnemy30000.AddListener(UnlockAchievementKillEnemy30000);
        Singleton<PlatformEvent>.Instance.submitKillEnemy.AddListener(SubmitLeaderBoardKillEnemy);

        // Callbacks are attached before Connect so the result of the first attempt is handled.
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

        // A missing key reads as 0, so a first launch connects.
        if (PlayerPrefs.GetInt(KEY_USER_CANCELED, 0) == 0)
        {
            Connect();
        }
    }

    /// <summary>
    /// Only a cancel is remembered; other failures leave the flag at 0, so the next launch tries
    /// again.
    /// </summary>
    private void OnConnectionResult(GooglePlayConnectionResult result)
    {
        if (result.code == GP_ConnectionResultCode.CANCELED)
        {
            PlayerPrefs.SetInt(KEY_USER_CANCELED, 1);
        }
    }

    private void OnPlayerConnected()
    {
        Debug.Log("Connected");
    }

    private void Connect()
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            GooglePlayConnection.Instance.Connect();
        }
    }

    private void UnlockAchievementById(string id)
    {
        GooglePlayManager.Instance.UnlockAchievementById(id);
    }

    private void UnlockAchievementKillEnemy500()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_500_ID);
    }

    private void UnlockAchievementKillEnemy5000()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_5000_ID);
    }

    private void UnlockAchievementKillEnemy10000()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_10000_ID);
    }

    private void UnlockAchievementKillEnemy15000()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_15000_ID);
    }

    private void UnlockAchievementKillEnemy20000()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_20000_ID);
    }

    private void UnlockAchievementKillEnemy25000()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_25000_ID);
    }

    private void UnlockAchievementKillEnemy30000()
    {
        UnlockAchievementById(ACHIEVEMENT_KILL_ENEMY_30000_ID);
    }

    /// <summary>
    /// Reads the count stored on PlatformEvent when the event fires, since the event carries no
    /// argument.
    /// </summary>
    private void SubmitLeaderBoardKillEnemy()
    {
        GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_KILL_ENEMY_ID, Singleton<PlatformEvent>.Instance.killEnemyCount);
    }

    /// <summary>
    /// When not connected, this clears the cancel flag and starts a connection instead of showing
    /// the screen; the player must request it again after connecting.
    /// </summary>
    private void ShowAchievementsUI()
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            PlayerPrefs.SetInt(KEY_USER_CANCELED, 0);
            GooglePlayConnection.Instance.Connect();
        }
        else
        {
            GooglePlayManager.Instance.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Same pattern, opening the kill leaderboard by its ID.
    /// </summary>
    private void ShowLeaderBoardsUI()
    {
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            PlayerPrefs.SetInt(KEY_USER_CANCELED, 0);
            GooglePlayConnection.Instance.Connect();
        }
        else
        {
            GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_KILL_ENEMY_ID);
        }
    }
}
