/*
 * Fills an achievement popup with its icon, upper-cased title and green requirement text, then
 * plays the enter animation. Listeners learn when the popup has finished entering or leaving
 * through the Shown and Hidden actions.
 */
using UnityEngine;

public class ccAchievementPopupWidget : MonoBehaviour
{
	#region Public variables
	public UI2DSprite IconSprite;
	public UILabel TitleLabel;
	public UILabel RequirementLabel;
	public ccTransformBase EnterAnimation;
	public ccTransformBase ExitAnimation;

	public System.Action<ccAchievementPopupWidget> Shown;
	public System.Action<ccAchievementPopupWidget> Hidden;
	#endregion

	#region MonoBehaviour functions
	public void Start()
	{
		EnterAnimation.Completed += (ccTransformBase anim) => 
		{
			Shown.Raise(this);
		};

		// Nothing in this widget plays ExitAnimation, so Hidden fires only after other code plays
		// it to completion.
		ExitAnimation.Completed += (ccTransformBase anim) =>
		{
			Hidden.Raise(this);
		};
	}
	#endregion

	#region Public functions
	public void Set(ccAchievement achievement)
	{
		IconSprite.sprite2D = ccAchievementWidget.GetSprite(achievement);
		TitleLabel.text = achievement.Title.ToUpper();
		RequirementLabel.text = achievement.Requirement.ToUpper();
		RequirementLabel.color = Color.green;
	}

	public void Show(ccAchievement achievement)
	{
		Set(achievement);
		EnterAnimation.Play(true);
	}
	#endregion
}
