/// <summary>
/// Vertical alignment options: None (0), Top, Center, Bottom (3).
/// </summary>
public enum ccVerticalAlignment
{
    None,
    Top,
    Center,
    Bottom
};
