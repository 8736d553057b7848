// The update scene's table: the two current-version and two new-version labels.
using UnityEngine;

public static partial class Scenes
{
	private static void UpdateScene(GameObject root, ccScene scene)
	{
		var update = (ccUpdateScene)scene;
		update.CurrentVersionLabels = new[] { Child<UILabel>(root, "CurrentVersion"), Child<UILabel>(root, "CurrentVersionShadow") };
		update.NewVersionLabels = new[] { Child<UILabel>(root, "NewVersionTitle"), Child<UILabel>(root, "NewVersion") };
	}
}
