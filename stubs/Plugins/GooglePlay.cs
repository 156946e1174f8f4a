// Stand-in for the Play Games plug-in: connecting always succeeds; achievements and scores are printed.
using System;
using UnityEngine;

public enum GP_ConnectionResultCode
{
    SUCCESS,
    CANCELED
}

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static event Action ActionPlayerConnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

    /// <summary>
    /// Connects at once and calls both handlers before Connect returns; a real Play Games sign-in
    /// answers later, once the player or service responds.
    /// </summary>
    public void Connect()
    {
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("Play Games: connected");
        GooglePlayConnectionResult result = new GooglePlayConnectionResult();
        result.code = GP_ConnectionResultCode.SUCCESS;
        if (ActionConnectionResultReceived != null)
        {
            ActionConnectionResultReceived(result);
        }
        if (ActionPlayerConnected != null)
        {
            ActionPlayerConnected();
        }
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public void UnlockAchievementById(string id)
    {
        Debug.Log("Play Games: achievement " + id + " unlocked");
    }

    public void SubmitScoreById(string id, long score)
    {
        Debug.Log("Play Games: score " + score + " submitted to " + id);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("Play Games: achievements shown");
    }

    public void ShowLeaderBoardById(string id)
    {
        Debug.Log("Play Games: leaderboard " + id + " shown");
    }
}
