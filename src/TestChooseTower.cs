using GeneralVariable;
using UnityEngine;

public class TestChooseTower : MonoBehaviour
{
    public int money = 100;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateSetMoney();
    }

    /// <summary>
    /// Runs every frame, so any money earned or spent during play is reset to this Inspector value.
    /// </summary>
    private void UpdateSetMoney()
    {
        Gameplay.GameData.Instance.Money = money;
    }
}
