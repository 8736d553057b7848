/// <summary>
/// Three AI stances: Defensive (0), CounterAttack (1), Attacking (2).
/// </summary>
public enum ccAiMentality
{
    Defensive,
    CounterAttack,
    Attacking
};
