/*
 * Opens the end-game popup with the battle status chosen in the Inspector whenever OnClick is
 * called, for example from a UI button.
 */
using Gameplay;
using UnityEngine;

public class TestEndgame : MonoBehaviour
{
    public BattleStatus battleStatus;

    public void OnClick()
    {
        ShowEndgame();
    }

    private void ShowEndgame()
    {
        CanvasController.Current.endGamePupupController.Init(battleStatus);
    }
}
