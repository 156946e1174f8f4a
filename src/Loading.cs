using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen, kept across scenes. The screen object must be a child so it is kept too.
/// </summary>
public class Loading : SingletonMonoBehaviour<Loading>
{
    [SerializeField]
    private GameObject loadingScreen;

    public float timeShow = 1f;

    private void Awake()
    {
        // A scene loaded again brings its own Loading; the kept one stays the only one.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    public void ShowLoading()
    {
        loadingScreen.SetActive(true);
    }

    public void HideLoading()
    {
        loadingScreen.SetActive(false);
    }

    public void Reload()
    {
        StartCoroutine(IEReload());
    }

    /// <summary>
    /// Waits in real time, so a reload from a paused battle (time scale 0) still happens.
    /// </summary>
    private IEnumerator IEReload()
    {
        ShowLoading();
        yield return new WaitForSecondsRealtime(timeShow);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
