/*
 * Arcade team picker. It restores the two team choices saved last time, and on play it builds a
 * one-off fixture from them, saves them again and pushes the game scene.
 */
using UnityEngine;

public class ccArcadeScene : ccScene
{
    private ccTeamSelector[] _teamSelectors;

    public ccArcadeScene()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        // Load the last known arcade team selections
        ccTeamSelectPrefs teamSelect = new ccTeamSelectPrefs();
        teamSelect.Load();

        // Exactly two selectors are indexed. Index 0 supplies the home team and index 1 the away
        // team, both here and in HandlePlayPressed.
        _teamSelectors = FindObjectsOfType<ccTeamSelector>();
        _teamSelectors[0].SelectedCountryIndex = teamSelect.SelectedTeams[0];
        _teamSelectors[1].SelectedCountryIndex = teamSelect.SelectedTeams[1];
    }

    // Subscribed to event
    public void HandlePlayPressed()
    {
        ccMatchDirector.MatchData = new ccMatchFixture
        {
            HomeTeam = _teamSelectors[0].SelectedCountryIndex,
            AwayTeam = _teamSelectors[1].SelectedCountryIndex,
        };

        // The Arcade match type later makes ccGameScene.HandleBack go back rather than push the
        // season scene.
        ccMatchDirector.MatchType = ccMatchType.Arcade;

        // Remember the two teams for the next visit
        ccTeamSelectPrefs teamSelect = new ccTeamSelectPrefs();
        teamSelect.SelectedTeams[0] = _teamSelectors[0].SelectedCountryIndex;
        teamSelect.SelectedTeams[1] = _teamSelectors[1].SelectedCountryIndex;
        teamSelect.Save();

        ccSceneManager.Instance.Push(this, "GameScene");
    }
}
