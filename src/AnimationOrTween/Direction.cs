namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction tells TweenPosition and TweenRotation whether they should play forward, reverse, or determine the direction automatically based on which side of the factor they are currently at.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// Values are signed so that their sign matches the playback direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
