/// <summary>
/// Stat kinds, with All (0) first followed by six individual stats.
/// </summary>
public enum ccTriclopsStatType
{
    All,
    Speed,
    Power,
    Strenght,
    Ability,
    Tech,
    Reaction
};
