// Stand-in for Unity UI's Text: keeps the text the game sets; draws nothing.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
