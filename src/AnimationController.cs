using UnityEngine;

/// <summary>
/// Base of a tower's attack effects aimed at one target (e.g. a beam).
/// </summary>
public class AnimationController : MonoBehaviour
{
    [HideInInspector] public bool isRunning;
    [HideInInspector] public GameObject target;
    /// <summary>
    /// Where the target was last seen, so the effect can end there after the target is gone.
    /// </summary>
    [HideInInspector] public Vector3 targetLastPos;

    public virtual void Run()
    {
        isRunning = true;
    }

    /// <summary>
    /// Stops running; a subclass calls OnStop once its effect has ended.
    /// </summary>
    public virtual void Stop()
    {
        isRunning = false;
    }

    /// <summary>
    /// Called when the effect has ended.
    /// </summary>
    public virtual void OnStop()
    {
    }

    public virtual void StopImmediate()
    {
        isRunning = false;
        OnStop();
    }

    /// <summary>
    /// Scales the effect to size (the tower's range in units).
    /// </summary>
    public void SetSize(float size)
    {
        transform.localScale = new Vector3(size, size, 1f);
    }
}
