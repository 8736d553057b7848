/// <summary>
/// Playback states for an animation: Stopped (0), Playing (1), Paused (2).
/// </summary>
public enum ccAnimationState
{
	Stopped,
	Playing,
	Paused
};
