/*
 * Starts a looping background track chosen by map theme and sets its volume from the Config music
 * flag every frame.
 */
using UnityEngine;

public class GameplayBackgroundMusic : MonoBehaviour
{
    public MapTheme mapTheme;
    public AudioSource[] audioSources;
    private AudioSource audioSource;

    #region Unity method

    // Use this for initialization
    private void Awake()
    {
        // The enum's integer value indexes audioSources, so the array order must follow MapTheme's
        // order. A null entry leaves no track, and UpdateVolume then does nothing.
        int i = (int)mapTheme;
        if (audioSources[i] != null)
        {
            audioSource = Instantiate(audioSources[i]);
            audioSource.volume = (Middle.Config.Instance.Music ? 1 : 0);
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateVolume();
    }

    #endregion Unity method

    private void UpdateVolume()
    {
        if (audioSource != null)
        {
            audioSource.volume = (Middle.Config.Instance.Music ? 1 : 0);
        }
    }
}
