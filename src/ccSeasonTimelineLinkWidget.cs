/*
 * Colors one connector of the season timeline by the outcome of the match it leads into.
 */
using UnityEngine;

public class ccSeasonTimelineLinkWidget : MonoBehaviour
{
	public SpriteRenderer FillSprite;
	
	public Color MatchWonColor		= Color.green;
	public Color MatchTiedColor		= Color.yellow;
	public Color MatchLostColor		= Color.red;
	public Color MatchPendingColor	= new Color(0.1f, 0.1f, 0.1f);

	public void SetResult(ccMatchResult result)
	{
		// Unplayed matches show the pending color whatever their stored outcome.
		if (result.IsMatchComplete)
		{
			if (result.MatchOutcome == ccMatchOutcome.Win)
			{
				FillSprite.color = MatchWonColor;
			}
			else if (result.MatchOutcome == ccMatchOutcome.Tie)
			{
				FillSprite.color = MatchTiedColor;
			}
			else
			{
				FillSprite.color = MatchLostColor;
			}
		}
		else
		{
			FillSprite.color = MatchPendingColor;
		}
	}
}
