/// <summary>
/// Four difficulty levels ascending from Very_Easy (0) to Hard (3).
/// </summary>
public enum ccDifficulty
{
    Very_Easy,
	Easy,
	Medium,
	Hard
};
