using UnityEngine;
using DG.Tweening;

namespace Gameplay
{
    /// <summary>
    /// The tower bar; MoveIn slides it to its shown local position.
    /// </summary>
    public class GroupChooseController : MonoBehaviour
    {
        [SerializeField] Vector3 shownPosition;
        [SerializeField] float moveTime = 0.5f;

        public void MoveIn()
        {
            transform.DOLocalMove(shownPosition, moveTime);
        }
    }
}
