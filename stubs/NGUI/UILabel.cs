// Stand-in for NGUI's UILabel: keeps the text the game sets; draws nothing.
public class UILabel : UIWidget
{
    public string text = "";
}
