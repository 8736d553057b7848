/*
 * Records details of each goal. Init builds the single instance, sorts the two triclops by side
 * and subscribes to their shots, so the last shot position and shooter are known. TriggerGoal then
 * fills the reused LastGoal object from the match director's scores and the ball's position.
 */
using UnityEngine;

using System;

using Parse;

/// <summary>
/// Goal observations.
/// </summary>
public class ccGoalObserver {
    private static ccGoalObserver _instance;
    public static ccGoalObserver Instance {
        get { return _instance; }
    }

    private ccBall _ball;
    private ccTriclops _homeTriclops;
    private ccTriclops _awayTriclops;
    private ccSide _lastTouchedBy;

    private Vector2 _ballShotPosition;
    private Vector2 _ballGoalPosition;

    public ccGoalObservations LastGoal { get; private set; }

    public static void Init(ccBall ball, ccTriclops[] triclops, ccTriclopsAiHelper aiHelper) {
        _instance = new ccGoalObserver();

        // Expects two triclops; whichever is not Home becomes the away one.
        _instance._homeTriclops = triclops[0].Side == ccSide.Home ? triclops[0] : triclops[1];
        _instance._awayTriclops = triclops[0].Side == ccSide.Home ? triclops[1] : triclops[0];

        _instance._ball = ball;

        _instance.setup();
    }

    public void TriggerGoal(ccSide scoringSide, ccCountries scoringCountry) {
        int homeScore = ccMatchDirector.Instance.HomeTeamScore;
        int awayScore = ccMatchDirector.Instance.AwayTeamScore;

        _ballGoalPosition = _ball.transform.position;

        LastGoal.ScoringSideName = ccCountryInfo.GetName_Translated(scoringCountry).ToUpper();
        LastGoal.ScoringSide = scoringSide;

        LastGoal.HomeScoreAfter = homeScore;
        LastGoal.AwayScoreAfter = awayScore;

        // The director's scores are treated as already including this goal, so the before-score
        // subtracts one from the scorer: home scoring at 2-1 gives 1-1 before.
        LastGoal.HomeScoreBefore = homeScore + (scoringSide == ccSide.Home ? -1 : 0);
        LastGoal.AwayScoreBefore = awayScore + (scoringSide == ccSide.Home ? 0 : -1);

        // This is the straight-line distance from the last shot to the ball's position at the
        // goal; before any shot, it is measured from the origin.
        LastGoal.Distance = (_ballGoalPosition - _ballShotPosition).magnitude;
        LastGoal.LastTouchSide = _lastTouchedBy;

        LastGoal.TimeLeft = ccMatchDirector.Instance.TimeLeft;

        LastGoal.IsDirectShot = !_ball.HasHitGroundSinceLastShot;
    }

    private void setup() {
        _homeTriclops.ShotTaken += () => {
            _ballShotPosition = _ball.transform.position;

            _lastTouchedBy = ccSide.Home;
        };

        _awayTriclops.ShotTaken += () => {
            _ballShotPosition = _ball.transform.position;

            _lastTouchedBy = ccSide.Away;
        };

        LastGoal = new ccGoalObservations();
    }
}
