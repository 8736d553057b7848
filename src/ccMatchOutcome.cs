/// <summary>
/// Three match outcomes: Win is 0, Tie is 1, Loss is 2.
/// </summary>
public enum ccMatchOutcome
{
    Win,
    Tie,
    Loss,
};
