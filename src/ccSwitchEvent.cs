/// <summary>
/// Three values: Tied (0), Losing (1) and Never (2).
/// </summary>
public enum ccSwitchEvent
{
    Tied,
    Losing,
    Never
};
