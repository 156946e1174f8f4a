/*
 * Base component whose Run and Stop do nothing until a subclass overrides them.
 */
using UnityEngine;

public class UnitController : MonoBehaviour
{
    public virtual void Run() { }

    public virtual void Stop() { }
}
