// The rating prompt's table: the prompt is left out of the way back, as the season hub leaves itself out before it.
using UnityEngine;

public static partial class Scenes
{
	private static void RatingScene(GameObject root, ccScene scene)
	{
		scene.ShouldExcludeFromSceneStack = true;
	}
}
