// Stand-in for Unity UI's Image: keeps the sprite the game sets; draws nothing.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
