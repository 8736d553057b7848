/*
 * Holds the facts about one goal (scoring side, last touch, shot type and distance, time left, and
 * both scores before and after) and derives yes/no verdicts from them. The simple checks compare
 * the after-scores, TimeLeft and Distance with the threshold constants. The composite checks, such
 * as IsClinch, IsPullingAway and IsTakenLead, combine those simple checks with IsScorerWinning.
 * Nothing is cached: every property recomputes from the public fields, so all fields must be set
 * before any verdict is read.
 */
using UnityEngine;

public class ccGoalObservations
{
    /// <summary>
    /// The first two thresholds are compared with TimeLeft using &lt;=, the next three with the
    /// absolute score difference by exact equality, and the last two with Distance using &gt;=.
    /// </summary>
    public const int ALMOST_OVER_THRES = 10;
    public const int CLINCH_TIME_THRES = 5;
    public const int PULLING_AWAY_THRES = 3; 
    public const int UNSTOPPABLE_THRES = 5;
    public const int UNBELIEVABLE_THRES = 7;
    public const int GOOD_GOAL_THRES = 7;
    public const int GREAT_GOAL_THRES = 11;

    public ccSide LastTouchSide;
    public ccSide ScoringSide;
    public string ScoringSideName;
    public bool IsDirectShot;
    public float Distance;
    public float TimeLeft;
    public int HomeScoreBefore;
    public int AwayScoreBefore;
    public int HomeScoreAfter;
    public int AwayScoreAfter;

    public int ScoringSideScoreBefore {
        get {
            return (ScoringSide == ccSide.Home)
                ? HomeScoreBefore
                : AwayScoreBefore;
        }
    }
    public int ScoringSideScoreAfter {
        get {
            return (ScoringSide == ccSide.Home)
                ? HomeScoreAfter
                : AwayScoreAfter;
        }
    }
    /// <summary>
    /// +1 when Home scored and -1 for any other side, which matches the home-minus-away sign of
    /// ScoreDiff.
    /// </summary>
    public int ScoreSign {
        get {
            return (ScoringSide == ccSide.Home)
                ? 1 : -1;
        }
    }
    /// <summary>
    /// Positive when Home leads after the goal and negative when Away leads; for example Home 2,
    /// Away 4 gives -2.
    /// </summary>
    public int ScoreDiff {
        get { return HomeScoreAfter - AwayScoreAfter; }
    }
    public int AbsScoreDiff {
        get { return Mathf.Abs(ScoreDiff); }
    }
    public bool IsMatchAlmostOver {
        get { return TimeLeft <= ALMOST_OVER_THRES; }
    }
    public bool IsMatchClinchTime {
        get { return TimeLeft <= CLINCH_TIME_THRES; }
    }
    /// <summary>
    /// Compares the sign of the margin with ScoreSign; for example Away scores to make it 1-3, so
    /// ScoreDiff is -2, its sign -1 equals ScoreSign -1, and the result is true.
    /// </summary>
    public bool IsScorerWinning {
        get { return Mathf.Sign(ScoreDiff) == ScoreSign; }
    }
    public bool IsLeadJustChanged {
        get { return Mathf.Abs(ScoreDiff) == 1; }
    }
    /// <summary>
    /// Exact match, so a margin of 4 makes this false; the Huge and Massive checks below behave the
    /// same way at 5 and 7.
    /// </summary>
    public bool IsScoreMarginBig {
        get { return Mathf.Abs(ScoreDiff) == PULLING_AWAY_THRES; }
    }
    public bool IsScoreMarginHuge {
        get { return Mathf.Abs(ScoreDiff) == UNSTOPPABLE_THRES; }
    }
    public bool IsScoreMarginMassive {
        get { return Mathf.Abs(ScoreDiff) == UNBELIEVABLE_THRES; }
    }
    /// <summary>
    /// Example: the scorer goes from 2 to 3 while the other side has 1, so the margin 2 &gt; 1 and
    /// 3 &gt; 1 make this true.
    /// </summary>
    public bool IsScoredAgain {
        get { return AbsScoreDiff > 1 && ScoringSideScoreAfter > 1; }
    }
    public bool IsGoodGoal {
        get { return IsDirectShot && Distance >= GOOD_GOAL_THRES; }
    }
    public bool IsGreatGoal {
        get { return IsDirectShot && Distance >= GREAT_GOAL_THRES; }
    }
    public bool IsTied {
        get { return HomeScoreAfter == AwayScoreAfter; }
    }
    /// <summary>
    /// Needs both before-scores to sum to zero, so only the match's opening goal can qualify.
    /// </summary>
    public bool IsFirstLead {
        get { return IsScorerWinning && HomeScoreBefore + AwayScoreBefore == 0; }
    }
    /// <summary>
    /// Needs TimeLeft within CLINCH_TIME_THRES and a one-goal margin in the scorer's favour after
    /// the goal.
    /// </summary>
    public bool IsClinch {
        get { return IsMatchClinchTime && IsScorerWinning &&  IsLeadJustChanged; }
    }
    public bool IsPullingAway {
        get { return IsScorerWinning && IsScoreMarginBig; }
    }
    public bool IsUnstoppable {
        get { return IsScorerWinning && IsScoreMarginHuge; }
    }
    public bool IsUnbelievable {
        get { return IsScorerWinning && IsScoreMarginMassive; }
    }
    public bool IsTakenLead {
        get { return IsLeadJustChanged && IsScorerWinning; }
    }
}
