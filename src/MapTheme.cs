/// <summary>
/// Battle music theme; the value indexes GameplayBackgroundMusic.audioSources.
/// </summary>
public enum MapTheme
{
    Forest,
    Desert,
    Snow,
    Volcano
}
