/*
 * Shows a match score as "home - away" on its label.
 */
using UnityEngine;

public class ccScoreWidget : MonoBehaviour
{
	public UILabel ScoreLabel;
	public UILabel TimeLabel;

	public void SetScore(int home, int away)
	{
		ScoreLabel.text = home + " - " + away;
	}
}
