using UnityEngine;
using Xunit;

public class EaserTests : GameTest
{
	[Fact]
	public void TranslateTransformEasesInCubicFromStartThroughMidpointToEnd()
	{
		var move = new GameObject().AddComponent<ccTranslateTransform>();
		move.Ease = EaserEase.InCubic;
		move.From = Vector3.zero;
		move.To = new Vector3(8f, 0f, 0f);
		move.Duration = 1f;
		move.Play(false);

		Engine.RunFrame();
		Assert.Equal(0f, move.transform.position.x, 3);
		Engine.RunFrames(29);
		Assert.Equal(1f, move.transform.position.x, 3); // 8 * 0.5^3
		Engine.RunFrames(31);
		Assert.Equal(8f, move.transform.position.x, 3);
		Assert.False(move.IsPlaying);
	}
}
