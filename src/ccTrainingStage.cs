/// <summary>
/// Training stages in order, from BasicMovement (0) through BasicComplete (3).
/// </summary>
public enum ccTrainingStage
{
    BasicMovement,
    BasicJumping,
    BasicShooting,
    BasicComplete
};
