// Stand-in for the Google Analytics plug-in: prints and records each view and event.
using System.Collections.Generic;
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public readonly List<string> Views = new List<string>();
    /// <summary>
    /// "category / action / label", with " / value / key=val" for the long form.
    /// </summary>
    public readonly List<string> Events = new List<string>();

    public void StartTracking()
    {
        Debug.Log("Analytics: tracking started");
    }

    public void SendView(string name)
    {
        Views.Add(name);
        Debug.Log("Analytics: view " + name);
    }

    public void SendEvent(string category, string action, string label)
    {
        Record(category + " / " + action + " / " + label);
    }

    public void SendEvent(string category, string action, string label, long value, string key, string val)
    {
        Record(category + " / " + action + " / " + label + " / " + value + " / " + key + "=" + val);
    }

    private void Record(string e)
    {
        Events.Add(e);
        Debug.Log("Analytics: event " + e);
    }
}
