/*
 * Each Awake stores its own instance in Current, exposing the loading progress Text; a later
 * instance replaces an earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
    public Text progress;

    public static LoadingController Current
    {
        get;
        set;
    }

    private void Awake()
    {
        Current = this;
    }
}
