/// <summary>
/// A map's progress in a slot: locked, or open with the stars earned (the value is the star count).
/// </summary>
public enum MapStatus
{
    Lock = -1,
    ZeroStar = 0,
    OneStar,
    TwoStar,
    ThreeStar,
    FourStar,
    FiveStar
}
