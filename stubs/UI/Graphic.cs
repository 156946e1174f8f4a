// Stand-in for Unity UI's Graphic: keeps the colour the game sets; draws nothing.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
