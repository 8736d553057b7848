/// <summary>
/// Five emotions, from Normal (0) through Angry (4).
/// </summary>
public enum ccTriclopsEmotion
{
    Normal,
    Happy,
    Sad,
    Tired,
    Angry
};
