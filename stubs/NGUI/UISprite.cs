// Stand-in for NGUI's UISprite: keeps the sprite name, atlas and fill the game sets; draws nothing.
public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas = UIAtlas.Placeholder;
    public float fillAmount = 1f;
}
