/// <summary>
/// Two trigger kinds: Triclops is 0 and Ball is 1.
/// </summary>
public enum ccTrainingSensorTriggers
{
    Triclops,
    Ball
};
