// Stand-in for NGUI's NGUITools: SetNativeSize sizes a sprite to its atlas entry.
public static class NGUITools
{
    public static void SetNativeSize(UIWidget widget)
    {
        UISprite sprite = widget as UISprite;
        if (sprite != null)
        {
            UISpriteData data = sprite.atlas.GetSprite(sprite.spriteName);
            sprite.SetDimensions(data.width, data.height);
        }
    }
}
