/*
 * Keeps one menu music source alive across scene loads. Instance creates a bare host object on
 * first use. Play resumes the existing source, or else loads the prefab from Resources by name,
 * starts it and parents it under the host. It then sets the volume from the Config music flag.
 */
using UnityEngine;

public class MenuBackgroundMusic : MonoBehaviour
{
    private static MenuBackgroundMusic instance;
    public AudioSource music;

    public static MenuBackgroundMusic Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject().AddComponent<MenuBackgroundMusic>();
            }
            return instance;
        }
    }

    // Use this for initialization
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Play()
    {
        if (music)
        {
            if (!music.isPlaying)
            {
                music.Play();
            }
        }
        else
        {
            GameObject go = Instantiate(Resources.Load(GeneralVariable.PrefabName.Instance.GetMenuBackgroundMusicPrefabName())) as GameObject;
            music = go.GetComponent<AudioSource>();
            music.Play();
            music.transform.parent = this.transform;
        }
        music.volume = (Middle.Config.Instance.Music ? 1 : 0);
    }

    public void Stop()
    {
        if (music)
        {
            // A destroyed AudioSource tests as false afterwards, so the next Play loads a fresh
            // copy from Resources.
            Destroy(music.gameObject);
        }
    }

    public void TurnOff()
    {
        if (music)
        {
            music.Pause();
        }
    }

    public void TurnOn()
    {
        if (music)
        {
            music.UnPause();
            // Volume is set to full here without reading the Config music flag, unlike Play.
            music.volume = 1f;
        }
    }
}
