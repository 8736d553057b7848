// The trophy scene's table: the trophy selector.
using UnityEngine;

public static partial class Scenes
{
	private static void TrophyScene(GameObject root, ccScene scene)
	{
		Trophies(root);
	}
}
