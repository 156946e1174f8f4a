using UnityEngine;

public class TestReadDataWave : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Starts the wave at index 0 on the first SpawnEnemy found. The call throws if the scene has
    /// none.
    /// </summary>
    private void StartWave0()
    {
        GameObject.FindObjectOfType<Gameplay.SpawnEnemy>().StartWave(0);
    }

    /// <summary>
    /// Same as StartWave0, but for the wave at index 1.
    /// </summary>
    private void StartWave1()
    {
        GameObject.FindObjectOfType<Gameplay.SpawnEnemy>().StartWave(1);
    }
}
