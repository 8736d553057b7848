// The season choice's table: the three division buttons with key navigation, each holding its label.
using UnityEngine;

public static partial class Scenes
{
	private static void SeasonChoiceScene(GameObject root, ccScene scene)
	{
		var choice = (ccSeasonChoiceScene)scene;
		choice.PromoteButton = ChoiceButton(root, "PromoteButton", out choice.PromoteButtonLabel);
		choice.RemainButton = ChoiceButton(root, "RemainButton", out choice.RemainButtonLabel);
		choice.RelegateButton = ChoiceButton(root, "RelegateButton", out choice.RelegateButtonLabel);
	}

	private static UIButton ChoiceButton(GameObject root, string name, out UILabel label)
	{
		var button = Child(root, name, typeof(UIButton), typeof(UIKeyNavigation));
		label = Child<UILabel>(button, name + "Label");
		return button.GetComponent<UIButton>();
	}
}
