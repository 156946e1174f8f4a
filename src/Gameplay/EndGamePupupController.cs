using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// End of battle popup: "Victory" with the stars this battle earned, or "Defeat"; restart or
    /// back to the world map.
    /// </summary>
    public class EndGamePupupController : MonoBehaviour
    {
        [SerializeField] Text title;
        [SerializeField] GameObject[] stars;

        public void Init(BattleStatus status, int starCount = 0)
        {
            gameObject.SetActive(true);
            title.text = status.ToString();
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < starCount);
            }
        }

        public void OnClickRestart()
        {
            UISoundManager.Instance.PlayClick();
            GameplayManager.Current.Restart();
        }

        public void OnClickWorldMap()
        {
            UISoundManager.Instance.PlayClick();
            GameplayManager.Current.BackToWorldMap();
        }
    }
}
