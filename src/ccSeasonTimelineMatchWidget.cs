/*
 * Shows one match on the season timeline: the opponent's flag always, and a colored W/T/L badge
 * once the match is complete.
 */
using UnityEngine;

public class ccSeasonTimelineMatchWidget : MonoBehaviour
{
	public UI2DSprite	BackgroundSprite;
	public UILabel		ResultLabel;

	public ccFlag		Flag;
	
	public Color WinColor	= Color.green;
	public Color TieColor	= Color.yellow;
	public Color LossColor	= Color.red;

	public void Awake()
	{
		// Badge colors are made slightly transparent before first use, overriding any alpha set in
		// the inspector.
		float alpha = 0.8f;
		WinColor.a = alpha;
		TieColor.a = alpha;
		LossColor.a = alpha;

		// The badge stays hidden until `Set` receives a completed result.
		ccUtils.Hide(BackgroundSprite.gameObject);
		ccUtils.Hide(ResultLabel.gameObject);
	}

	public void Set(ccMatchFixture fixture, ccMatchResult result)
	{
		// The flag shows the away team, which is the opponent in every fixture built by
		// `GenerateFixtures`.
		Flag.Country = (ccCountries)fixture.AwayTeam;
		
		if (result.IsMatchComplete)
		{
			if (result.MatchOutcome == ccMatchOutcome.Win)
			{
				ResultLabel.text = "W";
				BackgroundSprite.color = WinColor;
			}
			else if (result.MatchOutcome == ccMatchOutcome.Tie)
			{
				ResultLabel.text = "T";
				BackgroundSprite.color = TieColor;
			}
			else
			{
				ResultLabel.text = "L";
				BackgroundSprite.color = LossColor;
			}
	
			ccUtils.Show(BackgroundSprite.gameObject);
			ccUtils.Show(ResultLabel.gameObject);
		}
	}
}
