/*
 * Lazily created scene loader. IELoadScene must run as a coroutine: it shows the loading screen,
 * waits for its display time, then loads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameApplication
{
    private static GameApplication instance;
    public static GameApplication Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameApplication();
            }
            return instance;
        }
    }

    private string gamePlay = "gameplay";

    public IEnumerator IELoadScene(string levelName)
    {
        // WaitForSeconds uses scaled time, so in a paused game with timeScale 0 the wait would
        // never finish.
        Time.timeScale = 1;
        Loading.Instance.ShowLoading();
        yield return new WaitForSeconds(Loading.Instance.timeShow);
        LoadScene(levelName);
    }

    public void LoadScene(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    public void ReloadCurrentScene()
    {
        Loading.Instance.Reload();
    }
}
