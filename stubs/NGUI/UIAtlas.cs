// Stand-in for NGUI's UIAtlas and its sprite entries: every sprite is a blank placeholder of one size.
public class UIAtlas
{
    /// <summary>
    /// Shared by every UISprite whose atlas was not set.
    /// </summary>
    public static readonly UIAtlas Placeholder = new UIAtlas();

    public UISpriteData GetSprite(string name)
    {
        return new UISpriteData();
    }
}

public class UISpriteData
{
    public int width = 100;
    public int height = 100;
}
