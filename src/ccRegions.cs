/// <summary>
/// Twelve regions, from English (0) through American (11).
/// </summary>
public enum ccRegions
{
    English,
    French,
    Spanish,
    German,
    Portugese,
    Italian,
    Russian,
    Japanese,
    Korean,
    African,
    Dutch,
    American
};
