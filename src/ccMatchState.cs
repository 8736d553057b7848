/// <summary>
/// Six match states, from Stopped (0) through Sudden_Death (5).
/// </summary>
public enum ccMatchState
{
    Stopped,
    Paused,
	Live,
	Goal,
	Over,
    Sudden_Death
};
