using UnityEngine;

public class TestGameObjectTag : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // Logs the level parsed from a sample bullet tag.
        Debug.Log(GameObjectTag.BulletTagProcess("bullet_0000").level);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
