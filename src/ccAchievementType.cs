/// <summary>
/// Two achievement kinds: Count is 0 and Highscore is 1.
/// </summary>
public enum ccAchievementType
{
	Count,
	Highscore
};
