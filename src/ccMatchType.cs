/// <summary>
/// Match types numbered from 1: Arcade is 1, Season is 2.
/// </summary>
public enum ccMatchType
{
    Arcade=1,
    Season
};
