/// <summary>
/// Timer states shared by ccTimer and ccMonoTimer; Stopped (0) is the default.
/// </summary>
public enum ccTimerState
{
	Stopped,
	Active,
	Paused
};
