namespace AnimationOrTween
{
	/// <summary>
	/// Condition that will be checked after the animation finishes playing.
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// Signed like Direction, so a value can be compared with the direction that just finished
		/// playing.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
