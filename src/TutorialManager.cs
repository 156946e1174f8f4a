/*
 * Drives the tutorial overlay: helpers to show, hide and move the arrow, HideAll to deactivate the
 * whole object, and a typed start-wave message.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
{
    public GameObject startWaveMessage;
    public GameObject arrow;
    public string startWave = "Tap this button   to start the wave.";

    // Use this for initialization
    void Start()
    {
        DoText();
    }

    public void ShowArrow()
    {
        arrow.SetActive(true);
    }

    public void ShowArrow(Vector3 pos)
    {
        ShowArrow();
        arrow.transform.position = pos;
    }

    public void HideArrow()
    {
        arrow.SetActive(false);
    }

    /// <summary>
    /// Hides all.
    /// </summary>
    public void HideAll()
    {
        this.gameObject.SetActive(false);
    }

    public void DoText()
    {
        startWaveMessage.GetComponent<Text>().text = string.Empty;

        // The text is cleared first so DOText types it from empty, over 4 seconds after a 2-second
        // delay, with rich text on and no scramble.
        startWaveMessage.GetComponent<Text>().DOText(startWave, 4.0f, true, ScrambleMode.None, null).SetDelay(2);
    }

}
