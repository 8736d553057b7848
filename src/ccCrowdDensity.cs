/// <summary>
/// Two crowd density levels: Sparse is 0 and Dense is 1.
/// </summary>
public enum ccCrowdDensity
{
    Sparse,
    Dense
};
