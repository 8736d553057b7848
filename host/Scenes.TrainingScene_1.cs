// The training scene's table: the match field (GameScene's parts: ground top at y = 0, home on the
// left), the player's triclops with its keyboard and touch controls and the hidden second one, the
// ball, the crate, the three lesson sensors with their arrows (right, left, by the ball), the
// instructions widget and the camera.
using UnityEngine;

public static partial class Scenes
{
	private static void TrainingScene_1(GameObject root, ccScene scene)
	{
		Solid(root, "Field", "game:field", new Vector2(0, -5), new Vector2(60, 10));
		Solid(root, "WallLeft", "Untagged", new Vector2(-25.5f, 10), new Vector2(10, 40));
		Solid(root, "WallRight", "Untagged", new Vector2(25.5f, 10), new Vector2(10, 40));
		for (int i = 0; i < 2; i++)
		{
			var goal = Solid(root, "Goal" + (ccSide)i, "game:goal_sensor", new Vector2(i == 0 ? -19.5f : 19.5f, 1), new Vector2(2, 2));
			goal.GetComponent<BoxCollider2D>().isTrigger = true;
			goal.AddComponent<ccGoal>().Side = (ccSide)i;
			Child<ccPowerbarWidget>(root, "Powerbar" + (ccSide)i).Side = (ccSide)i;
		}

		var ball = Body(root, "Ball", "game:ball", 0.35f, 1f).AddComponent<ccBall>();
		var player = Triclops(root, "Player", ccSide.Home, null, typeof(ccTriclopsKeyboardController), typeof(ccTriclopsTouchController));
		Triclops(root, "Partner", ccSide.Away, null);
		var controls = Child(root, "Controls");
		foreach (var tag in new[] { "ui:button_move", "ui:button_jump", "ui:button_shoot", "ui:button_bomb" })
			Child(controls, tag, typeof(UIWidget), typeof(UIButton)).tag = tag;
		var touch = player.GetComponent<ccTriclopsTouchController>();
		touch.IsPracticeMode = true;
		touch.MoveCollider = Child<BoxCollider2D>(controls, "MoveCollider");
		touch.MoveCollider.enabled = false;

		// The crate hangs kinematic out of the way until the jumping lesson drops it at x = 0.
		var crate = Solid(root, "Crate", "Untagged", new Vector2(0, 5), Vector2.one);
		crate.AddComponent<Rigidbody2D>().isKinematic = true;
		crate.AddComponent<SpriteRenderer>();
		crate.AddComponent<ccSpriteFade>();
		crate.AddComponent<ccTrainingCrate>();
		Child<ccAudioController>(crate, "BounceSfx");

		var director = Child<ccTrainingDirector>(root, "TrainingDirector");
		director.MoveSensors = new ccTrainingSensor[3];
		float[] x = { 8, -8, -1.75f }, width = { 1, 1, 0.5f };
		for (int i = 0; i < 3; i++)
		{
			var sensor = Solid(root, "Sensor" + i, "Untagged", new Vector2(x[i], 4), new Vector2(width[i], 8));
			sensor.GetComponent<BoxCollider2D>().isTrigger = true;
			director.MoveSensors[i] = sensor.AddComponent<ccTrainingSensor>();
			director.MoveSensors[i].Arrow = Child(sensor, "Arrow", typeof(SpriteRenderer), typeof(ccTrainingArrow)).GetComponent<ccTrainingArrow>();
			director.MoveSensors[i].Arrow.IsEnabled = true;
		}

		Child<ccTrainingInstructionsWidget>(root, "Instructions");
		Child<ccSfxHelper>(root, "SfxHelper");
		var camera = Child(root, "Camera", typeof(Camera), typeof(Vibration), typeof(ccCamera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 4, -10);
		camera.GetComponent<ccCamera>().TargetObjects = new[] { player.transform, ball.transform };
	}
}
