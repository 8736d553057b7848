/// <summary>
/// Four customizable kinds: Ball, Field, Stadium and TeamKit, 0 to 3.
/// </summary>
public enum ccCustomizationType
{
	Ball,
    Field,
    Stadium,
	TeamKit
};
