/// <summary>
/// Three eye states: Normal (0), Daze (1), Sleep (2).
/// </summary>
public enum ccTriclopsEyeState
{
    Normal,
    Daze,
    Sleep
};
