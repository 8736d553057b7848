namespace AnimationOrTween
{
	/// <summary>
	/// Condition that will be checked at the beginning of the animation.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Decides whether a disabled target is enabled before it plays.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
