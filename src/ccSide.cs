/// <summary>
/// Two sides of a match: Home is 0 and Away is 1.
/// </summary>
public enum ccSide
{
    Home,
    Away
};
