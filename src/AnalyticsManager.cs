/*
 * Forwards analytics requests raised on PlatformEvent to the Android Google Analytics tracker.
 * Awake keeps one instance alive across scenes and starts tracking once. Start subscribes three
 * handlers. Each handler reads the view name or event fields stored on PlatformEvent at the moment
 * it fires, so senders must fill those fields before invoking the event.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager Instance
    {
        get;
        set;
    }

    private void Awake()
    {
        // Unity's object-to-bool test: if an earlier instance still exists, this copy destroys
        // itself.
        if (Instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);

            SA_Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();

            Debug.Log("start tracking");
        }
    }

    void Start()
    {
        Singleton<PlatformEvent>.Instance.analyticView.AddListener(SendView);
        Singleton<PlatformEvent>.Instance.analyticEvent.AddListener(SendEvent);
        Singleton<PlatformEvent>.Instance.analyticEventStartGame.AddListener(SendEventStartGame);
    }

    private void SendView()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView(Singleton<PlatformEvent>.Instance.analyticViewname);

        Debug.Log("Send view: " + Singleton<PlatformEvent>.Instance.analyticViewname);
    }

    private void SendEvent()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(Singleton<PlatformEvent>.Instance.analyticCataloryName, Singleton<PlatformEvent>.Instance.analyticActionName, Singleton<PlatformEvent>.Instance.analyticLabelName);
    }

    /// <summary>
    /// Sends the same event as SendEvent, plus an extra value and a key/value pair.
    /// </summary>
    private void SendEventStartGame()
    {
        SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(Singleton<PlatformEvent>.Instance.analyticCataloryName, Singleton<PlatformEvent>.Instance.analyticActionName, Singleton<PlatformEvent>.Instance.analyticLabelName, Singleton<PlatformEvent>.Instance.analyticValue, Singleton<PlatformEvent>.Instance.analyticKeyName, Singleton<PlatformEvent>.Instance.analyticValName);
    }
}
