/*
 * Logs values from the configuration, user-data and parameter singletons for checking. Start calls
 * only PrintStar, through Invoke with zero delay. Invoke finds the method by its name string, so
 * renaming PrintStar breaks the call.
 */
using UnityEngine;

using Parameter;

public class TestReadData : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        Invoke("PrintStar", 0);
    }

    private void PrintUnitParameter()
    {
    }

    private void PrintConfigData()
    {
        Debug.Log("Sound: " + Middle.Config.Instance.Sound);
        Debug.Log("Music: " + Middle.Config.Instance.Music);
        Debug.Log("BlockAds: " + Middle.Config.Instance.BlockAds);
    }

    private void PrintUserData()
    {
        int towerCount = Middle.UserData.Instance.GetTowerCount();
        for (int i = 0; i < towerCount; i++)
        {
            Debug.Log("Tower " + i + ": " + Middle.UserData.Instance.GetTowerUnlockStatus(i));
        }
    }

    private void PrintWorldMap()
    {
        // The loop reads maps 0 to 9, so it needs at least ten entries.
        for (int i = 0; i < 10; i++)
        {
            Debug.Log("name: " + WorldMapParameter.Instance.GetMapInfo(i).name);
            Debug.Log("desc: " + WorldMapParameter.Instance.GetMapInfo(i).description);
        }
    }

    private void PrintStar()
    {
        Debug.Log("star: " + StarParameter.Instance.GetStar(2, 96));
    }
}
