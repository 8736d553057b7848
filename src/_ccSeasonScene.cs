using System;
using UnityEngine;

public class _ccSeasonScene : ccScene
{
    /// <summary>
    /// Show this group when there's still time for the Cup
    /// </summary>
    public GameObject LiveTourneyUI;

    /// <summary>
    /// Show this group when the tournament is over
    /// </summary>
    public GameObject CompleteTourneyUI;

    /// <summary>
    /// A UILabel to display the current season number text
    /// </summary>
    public UILabel SeasonLabel;

    /// <summary>
    /// A label maps-up to the club name mostly
    /// </summary>
    public UILabel TeamLabel;

    /// <summary>
    /// A flag that displays home team country
    /// </summary>
    public ccFlag HomeTeamFlag;

    /// <summary>
    /// A flag that displays away team country
    /// </summary>
    public ccFlag AwayTeamFlag;

    /// <summary>
    /// A UILabel for displaying the home team's name
    /// </summary>
    public UILabel HomeTeamLabel;

    /// <summary>
    /// A UILabel for displaying the away team's name
    /// </summary>
    public UILabel AwayTeamLabel;

    public ccMatchStatsWidget StatsWins;

    public ccMatchStatsWidget StatsTies;

    public ccMatchStatsWidget StatsLoss;

    public ccMatchStatsWidget StatsGoalsFor;

    public ccMatchStatsWidget StatsGoalsAgainst;

    /// <summary>
    /// Helps to display past and future fixtures and their results
    /// </summary>
    private ccSeasonTimelineWidget _matchTimeline;

    // trophy widget for divisional trophies, dependent on rank
    private ccTrophyWidget _trophyWidget;

    private bool _hasWonTrophy;

    public override void Start()
    {
        ccSeason season = ccSeason.Instance;
        ccMatchFixture[] fixtures = ccSeason.Instance.Fixtures;
        ccMatchResult[] results = ccSeason.Instance.Results;

        SeasonLabel.text = "SEASON " + season.Number;
        TeamLabel.text = ccCountryInfo.GetName_Translated(ccSeason.Instance.TeamIndex);

        // Set timeline for all fixtures + results of this series
        _matchTimeline = FindObjectOfType<ccSeasonTimelineWidget>();
        _matchTimeline.Refresh(fixtures, results);

        if (season.IsComplete)
        {
            loadSeasonSummary(season);

            ccUtils.Show(CompleteTourneyUI);
            ccUtils.Hide(LiveTourneyUI);
        }
        else
        {
            // Bind controls to fixture details of coming up next
            HomeTeamLabel.text = ccCountryInfo.GetName_Translated(season.NextMatchFixture.HomeTeam);
            AwayTeamLabel.text = ccCountryInfo.GetName_Translated(season.NextMatchFixture.AwayTeam);

            // Must match NextMatchFixture, which is read for the labels above, or the away flag
            // and label disagree.
            int nextMatchIndex = season.NextMatchIndex;

            HomeTeamFlag.Country = (ccCountries)season.TeamIndex;
            // The home flag comes from the season team while the home label comes from the
            // fixture, so both assume the season team is always home in its fixtures.
            AwayTeamFlag.Country = (ccCountries)season.Fixtures[nextMatchIndex].AwayTeam;

            ccUtils.Show(LiveTourneyUI);
            ccUtils.Hide(CompleteTourneyUI);
        }

        // Called after the labels and UI groups are set, unlike most scenes which call it first.
        base.Start();
    }

    public override void Update()
    {
        // Return either continues to the trophy scene or plays the next match, mirroring whichever
        // UI group is shown.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (ccSeason.Instance.IsComplete)
            {
                HandleContinue();
            }
            else
            {
                HandlePlayMatch();
            }
        }

        base.Update();
    }

    public void HandlePlayMatch()
    {
        // This scene hides the entire widget system and is therefore
        // disregarded from the scene stack.
        ShouldExcludeFromSceneStack = true;

        // Setup match data
        ccSeason season = ccSeason.Instance;
        // Static match data must be set before the game scene loads, because the director reads it
        // there.
        ccMatchDirector.MatchData = season.NextMatchFixture;
        ccMatchDirector.MatchType = ccMatchType.Season;

        ccSceneManager.Instance.Push(this, "GameScene");
    }

    public void HandleContinue()
    {
        ccSceneManager.Instance.Push(this, "TrophyScene");
    }

    public override void HandleBack()
    {
        ccSceneManager.Instance.Back(this);
    }

    /// <summary>
    /// Gets list of season records and sets the trophy image
    /// based on the last season's result
    /// </summary>
    /// <param name="season"></param>
    private void loadSeasonSummary(ccSeason season)
    {
        // Any failure loading records or indexing them is logged and leaves the stats and trophy
        // unset instead of breaking scene start.
        try
        {
            ccCountries country = (ccCountries)season.TeamIndex;
            ccSeasonRecords records = ccSeasonRecordsHelper.Load(country);

            //keep growing list so need to use the index for the last season
            var index = season.Number - 1;

            Debug.Log("Season Index: " + index);
            Debug.Log("Array: " + records.SeasonResult.Count);

            StatsWins.Value = records.SeasonResult[index].Wins;
            StatsTies.Value = records.SeasonResult[index].Ties;
            StatsLoss.Value = records.SeasonResult[index].Losses;
            StatsGoalsFor.Value = records.SeasonResult[index].GoalsScored;
            StatsGoalsAgainst.Value = records.SeasonResult[index].GoalsConceded;

            _trophyWidget = FindObjectOfType<ccTrophyWidget>();
            _trophyWidget.SetTrophy(season.Rank, season.Division);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
}
