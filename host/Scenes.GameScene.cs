// The match scene's table: field, walls, goals, ball, the two triclops, the AI helper, the bomb
// manager and its prefab, the camera and the match widgets, as the scene file held them (world
// units; the ground's top at y = 0, home on the left). Creation order keeps Unity's script
// execution order: the AI helper and everything the director reads start before ccMatchDirector.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Build calls this on an inactive root, so nothing added here wakes until FillTree has given
	/// every still-null serialized field a blank and the root is activated.
	/// </summary>
	private static void GameScene(GameObject root, ccScene scene)
	{
		// 60 wide and 10 tall, centred at y = -5: the top is at y = 0 and it spans x from -30 to
		// 30.
		Solid(root, "Field", "game:field", new Vector2(0, -5), new Vector2(60, 10)).AddComponent<ccField>();
		// Each wall is 10 wide, centred at x = ±25.5, so its inner face is at ±20.5; at 40 tall,
		// centred at y = 10, it spans y from -10 to 30. The ceiling's underside is at y = 20.
		Solid(root, "WallLeft", "Untagged", new Vector2(-25.5f, 10), new Vector2(10, 40));
		Solid(root, "WallRight", "Untagged", new Vector2(25.5f, 10), new Vector2(10, 40));
		Solid(root, "Ceiling", "Untagged", new Vector2(0, 25), new Vector2(60, 10));
		for (int i = 0; i < 2; i++)
		{
			// A goal 2 wide at x = ±19.5 spans 18.5 to 20.5 and meets the wall's inner face.
			// Centred at y = 1 and 2 tall, it sits on the ground from 0 to 2; the crossbar, at y =
			// 2.1 and 0.2 tall, spans 2.0 to 2.2, just above it.
			float x = i == 0 ? -19.5f : 19.5f;
			var goal = Solid(root, "Goal" + (ccSide)i, "game:goal_sensor", new Vector2(x, 1), new Vector2(2, 2));
			// As a trigger, the sensor reports overlaps and does not push the ball back.
			goal.GetComponent<BoxCollider2D>().isTrigger = true;
			goal.AddComponent<ccGoal>().Side = (ccSide)i;
			Solid(root, "Crossbar" + (ccSide)i, "game:goal_post", new Vector2(x, 2.1f), new Vector2(2, 0.2f));
		}

		// Gravity scale 2 replaces the Rigidbody2D default that Body leaves.
		var ball = Body(root, "Ball", "game:ball", 0.5f, 1f).AddComponent<ccBall>();
		ball.GetComponent<Rigidbody2D>().gravityScale = 2f;

		// One inactive daze-stars prefab is shared by both triclops.
		var daze = new GameObject("DazeStars");
		daze.SetActive(false);
		daze.AddComponent<ccDazeStars>();
		AsPrefab(daze, scene);
		// Home gets keyboard and touch control and away gets the AI. The component types are added
		// in the order given.
		var home = Triclops(root, "Home", ccSide.Home, daze, typeof(ccTriclopsKeyboardController), typeof(ccTriclopsTouchController));
		var away = Triclops(root, "Away", ccSide.Away, daze, typeof(ccTriclopsAiController));
		away.GetComponent<ccTriclopsAiController>().IsLogEnabled = false;
		var touch = home.GetComponent<ccTriclopsTouchController>();
		var controls = Child(root, "Controls", typeof(ccAdjustTransformForWindowsAd));
		var lift = controls.GetComponent<ccAdjustTransformForWindowsAd>();
		lift.Target = controls.transform;
		lift.WindowsAdPosition = new Vector3(0, 0.8f, 0);
		// Each control button is named and tagged with the same string.
		foreach (var tag in new[] { "ui:button_move", "ui:button_jump", "ui:button_shoot", "ui:button_bomb" })
			Child(controls, tag, typeof(UIWidget), typeof(UIButton)).tag = tag;
		touch.MoveCollider = Child<BoxCollider2D>(controls, "MoveCollider");
		touch.MoveCollider.enabled = false;

		Child<ccTriclopsAiHelper>(root, "AiHelper");

		// The container stays inactive while the bomb is built under it. The bomb is a kinematic
		// trigger of radius 0.3 and knows its container through Container.
		var bomb = new GameObject("BombContainer");
		bomb.SetActive(false);
		var mine = Child(bomb, "Bomb", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ccBomb));
		mine.tag = "game:bomb";
		mine.GetComponent<Rigidbody2D>().isKinematic = true;
		mine.GetComponent<CircleCollider2D>().radius = 0.3f;
		mine.GetComponent<CircleCollider2D>().isTrigger = true;
		var mineScript = mine.GetComponent<ccBomb>();
		mineScript.Container = bomb;
		mineScript.PulseAnimations = new[] { Child<ccColorTransform>(mine, "Pulse0"), Child<ccColorTransform>(mine, "Pulse1") };
		// Scale is zero before AsPrefab, so the prefab is stored shrunk to nothing.
		bomb.transform.localScale = Vector3.zero;
		AsPrefab(bomb, scene);
		Child<ccBombManager>(root, "BombManager").Bomb = bomb;

		// The camera starts at (0, 4, -10) and follows the ball and both triclops.
		var camera = Child(root, "Camera", typeof(Camera), typeof(Vibration), typeof(ccCamera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 4, -10);
		var follow = camera.GetComponent<ccCamera>();
		follow.TargetObjects = new[] { ball.transform, home.transform, away.transform };
		follow.ChaseThreshold = new Vector2(2, 0);

		var stadium = Child<ccStadium>(root, "Stadium");
		// A non-null array keeps FillTree's one-element default away; its eight slots stay null.
		stadium.CrowdSprites = new Sprite[8];
		stadium.IsTintEnabled = true;
		Child<ccSfxHelper>(root, "SfxHelper");

		// The interface: HUD flags, energy bars, score, the shade and the match screens.
		var huds = new ccTeamHudWidget[2];
		// Each side gets a HUD with its flag and a power bar; huds[0] and huds[1] go to the
		// director as home and away.
		for (int i = 0; i < 2; i++)
		{
			huds[i] = Child<ccTeamHudWidget>(root, "TeamHud" + (ccSide)i);
			huds[i].Side = (ccSide)i;
			huds[i].Flag = Flag(huds[i].gameObject, "Flag");
			Child<ccPowerbarWidget>(root, "Powerbar" + (ccSide)i).Side = (ccSide)i;
		}
		var score = Child<ccScoreWidget>(root, "Score");
		score.ScoreLabel = Child<UILabel>(score.gameObject, "ScoreLabel");
		// Not scaled to zero, so Show prints this label from the first frame.
		score.ScoreLabel.text = "0 - 0";
		// The pause button is laid out at the camera's top right, offset (-60, -60), or (-60,
		// -140) when the ad layout applies.
		var pause = Child(root, "PauseButton", typeof(ccLayoutHelper), typeof(ccAdjustLayoutForWindowsAd));
		var layout = pause.GetComponent<ccLayoutHelper>();
		layout.Target = pause.transform;
		layout.Camera = camera.GetComponent<Camera>();
		layout.HorizontalAlignment = ccHorizontalAlignment.Right;
		layout.VerticalAlignment = ccVerticalAlignment.Top;
		var adjust = pause.GetComponent<ccAdjustLayoutForWindowsAd>();
		adjust.Target = layout;
		adjust.Normal = new Vector2(-60, -60);
		adjust.WindowsAd = new Vector2(-60, -140);

		// The shade fades from clear to black on enter and back on exit, 0.3 s each.
		var shade = Child(root, "Shade", typeof(UIWidget), typeof(ccShadeWidget));
		var shadeWidget = shade.GetComponent<ccShadeWidget>();
		shadeWidget.EnterTransform = Fade(shade, "ShadeIn", Color.clear, Color.black);
		shadeWidget.ExitTransform = Fade(shade, "ShadeOut", Color.black, Color.clear);

		var start = MatchScreen<ccMatchStartWidget>(root, "MatchStart");
		start.EnterTransform = Zoom(start.gameObject, "Enter", 0, 1);
		start.ExitTransform = Zoom(start.gameObject, "Exit", 1, 0);
		var end = MatchScreen<ccMatchEndWidget>(root, "MatchEnd");
		end.EnterTransform = Zoom(end.gameObject, "Enter", 0, 1);
		end.ExitTransform = Zoom(end.gameObject, "Exit", 1, 0);
		var goalScored = MatchScreen<ccGoalScoredWidget>(root, "GoalScored");
		goalScored.EnterTransform = Zoom(goalScored.gameObject, "Enter", 0, 1);
		goalScored.ExitTransform = Zoom(goalScored.gameObject, "Exit", 1, 0);
		var sudden = MatchScreen<ccSuddenDeathWidget>(root, "SuddenDeath");
		// Zoom returns the child object, so its ccScaleTransform is taken out here. Enter's
		// completion starts exit, which waits 1.5 s, so the screen shows and hides by itself.
		sudden.EnterTransform = Zoom(sudden.gameObject, "Enter", 0, 1).GetComponent<ccScaleTransform>();
		sudden.ExitTransform = Zoom(sudden.gameObject, "Exit", 1, 0).GetComponent<ccScaleTransform>();
		sudden.ExitTransform.Delay = 1.5f;
		sudden.EnterTransform.PlayOnCompleted.Add(sudden.ExitTransform);
		MatchScreen<ccPauseWidget>(root, "Pause");

		// The director goes last: it reads everything above in its Start.
		var director = Child<ccMatchDirector>(root, "MatchDirector");
		director.HomeTeamHud = huds[0];
		director.AwayTeamHud = huds[1];
	}

	#region GameScene parts

	/// <summary>A collider without a body (field, walls, goal sensors), centred at the position.</summary>
	private static GameObject Solid(GameObject root, string name, string tag, Vector2 position, Vector2 size)
	{
		// No Rigidbody2D, so the collider is static. The position is set in world space after
		// parenting.
		var go = Child(root, name, typeof(BoxCollider2D));
		go.tag = tag;
		go.transform.position = position;
		go.GetComponent<BoxCollider2D>().size = size;
		return go;
	}

	private static GameObject Body(GameObject root, string name, string tag, float radius, float mass)
	{
		// Mass and angular drag are set here; callers change gravity and drag afterwards.
		var go = Child(root, name, typeof(Rigidbody2D), typeof(CircleCollider2D));
		go.tag = tag;
		go.GetComponent<CircleCollider2D>().radius = radius;
		var body = go.GetComponent<Rigidbody2D>();
		body.mass = mass;
		body.angularDrag = 1f;
		return go;
	}

	private static ccTriclops Triclops(GameObject root, string name, ccSide side, GameObject daze, params System.Type[] controllers)
	{
		// Radius 0.45 and mass 3, with gravity 3 and drag 1. DazeStars may be null, as the
		// training table passes.
		var go = Body(root, name, "game:triclops", 0.45f, 3f);
		var body = go.GetComponent<Rigidbody2D>();
		body.gravityScale = 3f;
		body.drag = 1f;
		go.AddComponent<ccTriclopsMatchKit>();
		var triclops = go.AddComponent<ccTriclops>();
		triclops.Side = side;
		triclops.Kickoff_Y = 0.5f;
		triclops.DazeStars = daze;
		// Controllers are added after ccTriclops and its match kit, so they come after them on the
		// object.
		foreach (var c in controllers) go.AddComponent(c);
		var eye = Child(go, "Eye", typeof(SpriteRenderer), typeof(ccTriclopsEye)).GetComponent<ccTriclopsEye>();
		eye.Parent = go;
		eye.Pupil = Child(eye.gameObject, "Pupil", typeof(SpriteRenderer));
		eye.Offset = new Vector2(0.1f, 0.15f);
		eye.PupilRadius = 0.08f;
		Child<ccTriclopsTrail>(go, "Trail");
		return triclops;
	}

	/// <summary>Makes a prefab of a tree built inactive: filled like the scene, then taken out of it as an asset.</summary>
	private static void AsPrefab(GameObject go, ccScene scene)
	{
		// Filled while still inactive, then handed to Engine.MakeAsset, and only then set active.
		FillTree(go, scene);
		Engine.MakeAsset(go);
		go.SetActive(true);
	}

	/// <summary>A match screen, hidden (scale 0) until its enter transform plays.</summary>
	private static T MatchScreen<T>(GameObject root, string name) where T : Component
	{
		var widget = Child<T>(root, name);
		widget.transform.localScale = Vector3.zero;
		return widget;
	}

	private static GameObject Zoom(GameObject widget, string name, float from, float to)
	{
		var go = Child(widget, name);
		var zoom = go.AddComponent<ccScaleTransform>();
		// The scale animates the widget's own transform, not the child holding the transform; From
		// and To are uniform scales, over 0.3 s.
		zoom.Targets = new[] { widget.transform };
		zoom.From = Vector3.one * from;
		zoom.To = Vector3.one * to;
		zoom.Duration = 0.3f;
		return go;
	}

	private static ccColorTransformNGUIWidget Fade(GameObject widget, string name, Color from, Color to)
	{
		var fade = Child<ccColorTransformNGUIWidget>(widget, name);
		// The fade targets the parent's UIWidget, so the parent must carry one, as Shade does.
		fade.Targets = new[] { widget.GetComponent<UIWidget>() };
		fade.From = from;
		fade.To = to;
		fade.Duration = 0.3f;
		return fade;
	}

	#endregion
}
