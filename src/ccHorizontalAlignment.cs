/// <summary>
/// Horizontal alignment options: None (0), then Left, Center and Right.
/// </summary>
public enum ccHorizontalAlignment
{
    None,
    Left,
    Center,
    Right
};
