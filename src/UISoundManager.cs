/*
 * Holds four AudioSources set in the Inspector; each public method passes its source to Play,
 * which checks the Sound flag of MiddleDelivery first.
 */
using UnityEngine;

/// <summary>
/// The interface sounds. Each plays only while the Sound setting is on.
/// </summary>
public class UISoundManager : SingletonMonoBehaviour<UISoundManager>
{
    [SerializeField]
    private AudioSource click;
    [SerializeField]
    private AudioSource close;
    [SerializeField]
    private AudioSource back;
    [SerializeField]
    private AudioSource buy;

    public void PlayClick()
    {
        Play(click);
    }

    public void PlayClose()
    {
        Play(close);
    }

    public void PlayBack()
    {
        Play(back);
    }

    public void PlayBuy()
    {
        Play(buy);
    }

    private void Play(AudioSource sound)
    {
        // When the flag is off, the call is dropped, not deferred.
        if (Middle.MiddleDelivery.Instance.Sound)
        {
            sound.Play();
        }
    }
}
