/// <summary>
/// Six kit colours, from White (0) through Yellow (5).
/// </summary>
public enum ccMatchKitColor
{
    White,
    Black,
    Red,
    Green,
    Blue,
    Yellow
};
