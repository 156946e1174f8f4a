/*
 * Play and Stop set isRunning before invoking the inspector-assigned events, so listeners already
 * see the new state.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityAnimation : MonoBehaviour
{
    [HideInInspector]
    public bool isRunning;
    [SerializeField]
    UnityEvent play = new UnityEvent();
    [SerializeField]
    UnityEvent stop = new UnityEvent();

    public void Play()
    {
        isRunning = true;
        play.Invoke();
    }

    public void Stop()
    {
        isRunning = false;
        stop.Invoke();
    }
}
