// Stand-in for NGUI's UIGrid: lays nothing out; the game only enables it.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
