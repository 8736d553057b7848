/// <summary>
/// Data for one goal: match time, country index and CPU flag.
/// </summary>
public struct ccGoalData
{
    public int MatchTime;
    public int CountryIndex;
    public bool IsCPU;
}
