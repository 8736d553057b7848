// The achievements table: the badge prefab the list is made of; and the persistent popup of the
// achievement manager, whose exit follows its entry after a pause.
using UnityEngine;

public static partial class Scenes
{
	private static void AchievementScene(GameObject root, ccScene scene)
	{
		var prefab = new GameObject("Achievement");
		var badge = prefab.AddComponent<ccAchievementWidget>();
		badge.IconSprite = Child<UI2DSprite>(prefab, "IconSprite");
		badge.LockSprite = Child<UI2DSprite>(prefab, "LockSprite");
		badge.TitleLabel = Child<UILabel>(prefab, "TitleLabel");
		badge.RequirementLabel = Child<UILabel>(prefab, "RequirementLabel");
		badge.RemainingLabel = Child<UILabel>(prefab, "RemainingLabel");
		Engine.MakeAsset(prefab);
		((ccAchievementScene)scene).AchievementPrefab = badge;
	}

	/// <summary>The manager's popup: it enters, stays two seconds, then exits.</summary>
	private static void AchievementPopup(ccAchievementManager manager)
	{
		var popup = manager.Popup = Child<ccAchievementPopupWidget>(manager.gameObject, "AchievementPopup");
		popup.EnterAnimation = Child<ccTranslateTransform>(popup.gameObject, "EnterAnimation");
		popup.ExitAnimation = Child<ccTranslateTransform>(popup.gameObject, "ExitAnimation");
		popup.ExitAnimation.Delay = 2f;
		popup.EnterAnimation.PlayOnCompleted.Add(popup.ExitAnimation);
	}
}
