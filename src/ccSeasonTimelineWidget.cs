/*
 * Draws the season timeline as a row of match widgets joined by link widgets. A marker is moved
 * onto the next match to play.
 */
using UnityEngine;

public class ccSeasonTimelineWidget : MonoBehaviour
{
	//============================
	// MEMBERS
	//============================
	public UISprite BackgroundSprite;
	public GameObject MatchFan;
	public int NumMatches = 0;
	
	public ccSeasonTimelineMatchWidget[] MatchWidgets;
	public ccSeasonTimelineLinkWidget[] LinkWidgets;
	
	//============================
	// INITIALIZATION
	//============================
	public void Awake()
	{
		// The match count comes from the assigned widgets, and `Refresh` indexes the fixture and
		// result arrays up to this count.
		NumMatches = MatchWidgets.Length;
	}

	//============================
	// GETTERS/SETTERS
	//============================
	public int NextMatch
	{
		set
		{
			// -1 (every match played) or a value out of range keeps the marker on the last match.
			int index = value < 0 ? this.NumMatches-1 : Mathf.Clamp(value, 0, this.NumMatches-1);
			// Moves the marker to the chosen match widget's position.
			MatchFan.transform.localPosition = this.MatchWidgets[index].transform.localPosition;
		}
	}
	
	//============================
	// METHODS
	//============================

	public void Refresh(ccMatchFixture[] fixtures, ccMatchResult[] results)
	{
		for (int i = 0; i < NumMatches; ++i)
		{
			MatchWidgets[i].Set(fixtures[i], results[i]);

			// Link `i-1` sits between matches `i-1` and `i` and takes its color from match `i`;
			// there is one link fewer than matches.
			if (i > 0)
			{
				LinkWidgets[i-1].SetResult(results[i]);
			}
		}
	}
}
