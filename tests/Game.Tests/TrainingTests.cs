using System;
using UnityEngine;
using Xunit;

/// <summary>Training (TrainingScene_1) played by keyboard from a first run's Season button.</summary>
public class TrainingTests : GameTest
{
	/// <summary>Plays "Key frames" / "wait seconds" commands, as the start's key and wait do.</summary>
	private static void Play(string commands)
	{
		foreach (var command in commands.Split(';'))
		{
			var p = command.Trim().Split(' ');
			if (p[0] == "wait") Engine.RunSeconds(float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture));
			else Scenes.Key(Enum.Parse<KeyCode>(p[0]), p.Length > 1 ? int.Parse(p[1]) : 1);
		}
	}

	/// <summary>A new profile, Season pressed, then the move and jump lessons and the walk to the ball.</summary>
	private static ccTrainingDirector PlayToBall()
	{
		FirstRun();
		Scenes.Press("HandleSeasonPressed");
		RunUntilScene("TrainingScene_1");
		var director = ccTrainingDirector.Instance;
		Play("wait 2; RightArrow 60; wait 2; LeftArrow 90; wait 3");
		Assert.Equal(ccTrainingStage.BasicJumping, director.Stage);
		Play("RightArrow 45; Space; RightArrow 40; wait 3; LeftArrow 45; Space; LeftArrow 40; wait 3");
		Assert.Equal(ccTrainingStage.BasicShooting, director.Stage);
		Play("RightArrow 60; wait 2");
		Assert.Equal(1, director.TrainingStep);
		return director;
	}

	[Fact]
	public void KeyboardLessonsCompleteTrainingAndDoneGoesOn()
	{
		var director = PlayToBall();
		Play("X; wait 2");

		Assert.Equal(ccTrainingStage.BasicComplete, director.Stage);
		Assert.Equal("LESSON COMPLETE!", UnityEngine.Object.FindObjectOfType<ccTrainingInstructionsWidget>().TitleLabel.text);
		Scenes.Press("HandleDone");
		RunUntilScene("SeasonStartScene");
		Engine.Reset();
		Assert.True(ccProfile.IsBasicTrainingComplete);
	}

	[Fact]
	public void AtTheBallOnlyTheShotScores()
	{
		var director = PlayToBall();
		var player = UnityEngine.Object.FindObjectOfType<ccTriclopsKeyboardController>().transform;
		float x = player.position.x;
		Play("RightArrow 60; Space; wait 2");

		Assert.Equal(x, player.position.x, 2);
		Assert.Equal(ccTrainingStage.BasicShooting, director.Stage);
		Assert.False(ccProfile.IsBasicTrainingComplete);
	}
}
