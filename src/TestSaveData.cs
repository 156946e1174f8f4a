using UnityEngine;

public class TestSaveData : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        TestSaveSlot();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void TestSaveSlot()
    {
    }
}
