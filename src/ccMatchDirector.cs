/*
 * Runs one match scene as a state machine over ccMatchState. Start finds the scene's widgets,
 * goals, ball, triclops and helpers, subscribes to their events, configures both teams and places
 * everyone for kickoff. Play loops: the start widget calls ResumeMatch, a goal calls TriggerGoal,
 * its animation calls TriggerResetForKickoff, and the shade widget's enter callback runs
 * resetForKickoff, which shows the start widget again. A ccTimer pumped from Update counts down
 * MatchDuration. When it runs out on a tie, sudden death follows, and the next goal ends the
 * match. EndMatch fills the static MatchResult for the season or arcade records and the match-over
 * scene.
 */
using System;
using System.Linq;
using UnityEngine;

public class ccMatchDirector : MonoBehaviour
{
    #region public editor fields
    
    /// <summary>
    /// Match length in seconds; the timer ticks once per second, so the label counts down in whole
    /// seconds from this value.
    /// </summary>
    public float MatchDuration = 30f;
    
    public bool IsSuddenDeathEnabled = true;
    
    /// <summary>
    /// Set by TriggerSuddenDeath; while true, ResumeMatch skips the timer and a finished goal
    /// animation ends the match.
    /// </summary>
    public bool IsSuddenDeath = false;

    public ccTeamHudWidget HomeTeamHud;
    public ccTeamHudWidget AwayTeamHud;
    
    public int HomeTeamScore = 0;
    public int AwayTeamScore = 0;
    
    /// <summary>
    /// Kickoff distance from the centre, picked by the away team's difficulty in SetupTeams.
    /// </summary>
    public float Kickoff_X_Easy = 10f;
    public float Kickoff_X_Medium = 8f;
    public float Kickoff_X_Hard = 7f;
    
    #endregion
    
    #region private fields

    /// <summary>
    /// Index 0 is the goal flash colour and index 1 the text colour used by TriggerGoal; SetupTeams
    /// replaces them with the country colours.
    /// </summary>
    private Color[] _homeColors = new Color[2];
    private Color[] _awayColors = new Color[2];
    
    private static ccMatchDirector _instance;

    private ccScoreWidget _scoreWidget;
    private ccShadeWidget _shadeWidget;
    private ccGoalScoredWidget _goalWidget;
    private ccMatchStartWidget _startWidget;
    private ccMatchEndWidget _endWidget;
    private ccSuddenDeathWidget _suddenDeathWidget;

    private ccBall _ball;
    private ccCamera _camera;
    private ccGoal[] _goals;
    private ccStadium _stadium;
    private ccSfxHelper _sfxHelper;
    
    // user and cpu triclops
    private int _userIdx;
    private int _cpuIdx;
    /// <summary>
    /// Indexed as 0 and 1 throughout; the user's slot is _userIdx.
    /// </summary>
    private ccTriclops[] _triclops;
    
    private ccTriclopsAiHelper _aiHelper;
    
    private ccTimer _matchTimer;
    /// <summary>
    /// Seconds left on the clock, lowered by the timer's Tick handler and forced to 0 at full time
    /// or at sudden death.
    /// </summary>
    private float _timeRemaining;
    
    #endregion
    
    #region events

    public event Action<ccSide> GoalScored;
    
    public event Action MatchStarted;
    public event Action MatchPaused;
    public event Action MatchUnPaused;
    public event Action MatchResumed;
    public event Action SuddenDeathStarted;
    public event Action MatchCompleted;
    public event Action PostMatchReady;

    #endregion
    
    #region public properties
    
    public static ccMatchFixture MatchData { get; set; }
    /// <summary>
    /// A fresh ccMatchResult is created on each Setup call.
    /// </summary>
    public static ccMatchResult MatchResult { get; private set; }
    public static ccMatchType MatchType { get; set; }
    public static ccTriclopsData PlayerData { get; set; }

    public static bool IsRematch { get; set; }
    public static bool IsQuickPlay { get; set; }
    
    public ccMatchState MatchState { get; private set; }
    /// <summary>
    /// State saved by PauseMatch and restored by UnPauseMatch.
    /// </summary>
    public ccMatchState SuspendedState { get; private set; }

    public static ccMatchDirector Instance
    { get { return _instance; } }
    
    public float TimeLeft { get { return _timeRemaining; } }
    
    #endregion
    
    public void Awake()
    {
        // Destroy on the previous instance removes that component, so Instance refers to the
        // newest director.
        if (_instance != null)
            Destroy(_instance);

        _instance = this;
        
        // Stopped is the only state StartMatch accepts.
        MatchState = ccMatchState.Stopped;

        // safeguard in case the user hits Play Season and clicks the quickplay option in the match fixture screen
        if (MatchType == ccMatchType.Season)
        {
            IsQuickPlay = false;
        }
    }

    public void Start()
    {
        // Setup runs first so MatchData and the HUD countries exist before the teams are
        // configured.
        Setup();

        _timeRemaining = MatchDuration;
        
        _scoreWidget = FindObjectOfType<ccScoreWidget>();
        _scoreWidget.TimeLabel.text = _timeRemaining.ToString();
        
        _shadeWidget = FindObjectOfType<ccShadeWidget>();

        // The shade covers the screen before the players are moved; resetForKickoff hides it
        // again.
        _shadeWidget.EnterCompleted += delegate
        {
            if (IsSuddenDeath)
            {
                _scoreWidget.TimeLabel.text = "SUDDEN DEATH";
            }
            
            resetForKickoff();
        };
        
        _shadeWidget.ExitCompleted += delegate
        {
        };

        _startWidget = FindObjectOfType<ccMatchStartWidget>();
        _startWidget.StartTriggered += (sender, e) =>
        {
            // Ignored while paused, so the start widget cannot begin play behind the pause.
            if (MatchState == ccMatchState.Paused)
                return;
            
            ResumeMatch();
        };
        
        _startWidget.Show();

        _endWidget = FindObjectOfType<ccMatchEndWidget>();
        _endWidget.ContinueTriggered += (sender, e) =>
        {
            if (MatchState == ccMatchState.Paused)
                return;

            if (PostMatchReady != null)
                PostMatchReady();
        };
        
        _endWidget.Hide();

        _suddenDeathWidget = FindObjectOfType<ccSuddenDeathWidget>();
        _suddenDeathWidget.ExitCompleted += delegate
        {
            TriggerResetForKickoff();
        };
        
        _goalWidget = FindObjectOfType<ccGoalScoredWidget>();
        _goalWidget.GoalAnimationCompleted += (sender, e) =>
        {
            // In sudden death a single goal decides the match.
            if (IsSuddenDeath)
            {
                EndMatch();
            }
            else
            {
                TriggerResetForKickoff();
            }

        };

        _matchTimer = new ccTimer();
        // One-second ticks: with MatchDuration 30 the label reads 29, 28 … 0.
        _matchTimer.TickInterval = 1;
        _matchTimer.Tick += delegate(ccTimer timer)
        {
            _timeRemaining -= timer.TickInterval;
            
            _scoreWidget.TimeLabel.text = _timeRemaining.ToString();
        };
        
        _matchTimer.Completed += delegate(ccTimer timer)
        {
            var goalDifference = HomeTeamScore - AwayTeamScore;
            
            // tie -> sudden death
            if (Mathf.Abs(goalDifference) == 0 && IsSuddenDeathEnabled)
            {
                TriggerSuddenDeath();
            }
            else
            {
                // A decided score, or a tie with IsSuddenDeathEnabled off, ends the match at full
                // time.
                EndMatch();
            }
        };

        _goals = FindObjectsOfType<ccGoal>();
        
        // Only the first two ccGoal objects found are subscribed; each reports the side that
        // conceded.
        for (int i = 0; i < 2; i++)
        {
            _goals[i].GoalScored += delegate(ccSide side)
            {
                TriggerGoal(side);
            };
        }

        _ball = FindObjectOfType<ccBall>();
        
        _triclops = FindObjectsOfType<ccTriclops>();

        _camera = FindObjectOfType<ccCamera>();
        
        _aiHelper = FindObjectOfType<ccTriclopsAiHelper>();
        
        _stadium = FindObjectOfType<ccStadium>();
        
        _sfxHelper = FindObjectOfType<ccSfxHelper>();
        _sfxHelper.PlayCrowd();
        
        var bombManager = FindObjectOfType<ccBombManager>();
        bombManager.BombExploded += delegate(float location)
        {
            // The shake is given the horizontal distance between the camera and the explosion.
            var distanceFromCameraCenter = Mathf.Abs(_camera.transform.position.x - location);
            _camera.TriggerShake(distanceFromCameraCenter);
        };

        // Runs after the scene lookups because it uses the ball, triclops and AI helper.
        SetupTeams();
        resetForKickoff();
    }

    public void Setup()
    {
        // if no match data is passed specifically, just run an artificial one for debugging purposes
        if (MatchData == null)
        {
            MatchData = new ccMatchFixture();
        }
        
        MatchResult = new ccMatchResult();
        
        HomeTeamHud.Country = (ccCountries)MatchData.HomeTeam;
        AwayTeamHud.Country = (ccCountries)MatchData.AwayTeam;
    }

    public void SetupTeams()
    {
        ccGoalObserver.Init(_ball, _triclops, _aiHelper);
        
        int homeTeam = MatchData.HomeTeam;
        int awayTeam = MatchData.AwayTeam;

        ccCountry homeInfo = ccCountryHelper.Instance.GetCountry(homeTeam);
        ccCountry awayInfo = ccCountryHelper.Instance.GetCountry(awayTeam);

        ccMatchKitColor homeKit = homeInfo.HomeKitColor;
        // Both values are each country's home kit; when they match, the CPU is told through
        // identicalKitFlag.
        ccMatchKitColor awayKit = awayInfo.HomeKitColor;
        
        _homeColors = homeInfo.GetColors();
        _awayColors = awayInfo.GetColors();

        PlayerData = ccProfile.Current.SelectedTriclops;
        
        // Example: a Hard away team gives kickoff positions -7 and 7, while Easy gives -10 and 10.
        var kickoffX = Kickoff_X_Easy;
        if (awayInfo.Difficulty == ccDifficulty.Medium)
        {
            kickoffX = Kickoff_X_Medium;
        }
        else if (awayInfo.Difficulty == ccDifficulty.Hard)
        {
            kickoffX = Kickoff_X_Hard;
        }
        
        _triclops[0].Kickoff_X = -kickoffX;
        _triclops[1].Kickoff_X = kickoffX;

        bool identicalKitFlag = homeKit == awayKit;
        
        // The user always plays with the home country's info and the CPU with the away country's,
        // whichever slot holds the home side.
        if (_triclops[0].Side == ccSide.Home)
        {
            _triclops[0].SetUser(PlayerData, homeInfo, false);
            _triclops[1].SetCpu(awayInfo, identicalKitFlag);
        }
        else
        {
            _triclops[0].SetCpu(awayInfo, identicalKitFlag);
            _triclops[1].SetUser(PlayerData, homeInfo, false);
        }

        // The user slot is whichever triclops is not on the AI helper's CPU side.
        _userIdx = (_triclops[0].Side == _aiHelper.CpuSide) ? 1 : 0;
        _cpuIdx = (_triclops[0].Side == _aiHelper.CpuSide) ? 0 : 1;
        
        ccInventoryItemData bombData = ccProfile.Current.GetItem(ccInventoryItemType.Bomb);
        ccInventoryItemDescription bombDescription = ccInventory.Get(ccInventoryItemType.Bomb);

        // If either bomb record is missing, NumBombsAvailable keeps its existing value.
        if (bombData != null && bombDescription != null)
        {
            var isUnlocked = bombDescription.CheckIsUnlocked(PlayerData);

            // At most one bomb per match, and only if the bomb is unlocked for this triclops and
            // the profile holds at least one.
            int numBombsAvailable = (isUnlocked && bombData.Qty > 0 ? 1 : 0);
            
            _triclops[_userIdx].NumBombsAvailable = numBombsAvailable;
        }
        
        var touchController = FindObjectOfType<ccTriclopsTouchController>();
        touchController.RefreshButtons();
        
        // AI tuning comes from the away country; Refresh runs last, after every value is set.
        _aiHelper.UsrLevel = PlayerData.LevelAverage;
        _aiHelper.CpuLevel = awayInfo.GetCpuLevel();
        
        _aiHelper.CpuDangerFactor_Offensive = awayInfo.CpuDangerFactor_Offensive;
        _aiHelper.CpuDefendFactor_Offensive = awayInfo.CpuDefendFactor_Offensive;

        _aiHelper.CpuDangerFactor_Defensive = awayInfo.CpuDangerFactor_Defensive;
        _aiHelper.CpuDefendFactor_Defensive = awayInfo.CpuDefendFactor_Defensive;

        _aiHelper.UserDangerFactor = awayInfo.UserDangerFactor;
        _aiHelper.UserDefendFactor = awayInfo.UserDefendFactor;

        _aiHelper.DefensiveModeDuration = awayInfo.DefensiveModeDuration;
        _aiHelper.SwitchGoalDiff = awayInfo.GoalDiffForSwitchToDefensive;
        _aiHelper.SwitchBackEvent = awayInfo.MentalitySwitchAfter;
        
        _aiHelper.Mentality = awayInfo.Mentality;

        _aiHelper.Refresh();
    }

    public void Update()
    {
        // The timer is a plain object, so it only advances while this Update pumps it.
        _matchTimer.Update();
    }

    public void StartMatch()
    {
        // Only the first kickoff comes through here; later kickoffs go through ResumeMatch.
        if (MatchState != ccMatchState.Stopped)
        {
            Debug.Log("MD: Cannot start match from " + MatchState);
            return;
        }

        MatchState = ccMatchState.Live;

        _matchTimer.Start(MatchDuration);
        
        _ball.ReleaseForKickoff();
        
        MatchStarted.Raise();
    }

    public void PauseMatch()
    {
        if (MatchState == ccMatchState.Paused)
        {
            Debug.Log("MD: Cannot pause match from " + MatchState);
            return;
        }

        // Remembered so UnPauseMatch returns to exactly this state, including Goal or Over.
        SuspendedState = MatchState;

        MatchState = ccMatchState.Paused;

        if (ccAudioManager.Instance.IsSfxEnabled)
        {
            if (_sfxHelper.ActiveCheer != null && _sfxHelper.ActiveCheer.isPlaying)
                _sfxHelper.ActiveCheer.Stop();
        
            _sfxHelper.CrowdAmbient.Pause();    
        }
        
        // The clock stops even when sound effects are off.
        _matchTimer.Pause();

        MatchPaused.Raise();
        
        Debug.Log("MD: match paused");
    }
    
    public void UnPauseMatch()
    {
        if (MatchState != ccMatchState.Paused)
        {
            Debug.Log("MD: Cannot un-pause match from " + MatchState);
            return;
        }
        
        MatchState = SuspendedState;
        
        // In Goal or Sudden_Death the timer stays stopped; after a goal it resumes at the next
        // kickoff through ResumeMatch.
        if (MatchState == ccMatchState.Live)
        {
            _matchTimer.Resume();
        }

        _sfxHelper.PlayCrowd();

        MatchUnPaused.Raise();
        
        Debug.Log("MD: match un-paused");
    }

    public void ResumeMatch()
    {
        // Accepted from Stopped, Goal, Sudden_Death and Paused; the start widget handler is what
        // filters out Paused.
        if (MatchState == ccMatchState.Live || MatchState == ccMatchState.Over)
        {
            Debug.Log("MD: Cannot resume match from " + MatchState);
            return;
        }

        // Sudden death has no clock, so play simply restarts from the kickoff.
        if (IsSuddenDeath)
        {
            MatchState = ccMatchState.Live;

            _ball.ReleaseForKickoff();

            _startWidget.Hide();
        
            SuddenDeathStarted.Raise();
        
            Debug.Log("MD: sudden death started");
        }
        else
        {
            // Progress 0 means the timer has never run, so this is the first kickoff and
            // StartMatch starts it.
            if (_matchTimer.Progress == 0f)
            {
                StartMatch();
            }
            else
            {
                MatchState = ccMatchState.Live;

                _matchTimer.Resume();

                _ball.ReleaseForKickoff();
            }
            
            _startWidget.Hide();

            MatchResumed.Raise();
        
            Debug.Log("MD: match resumed");
        }
    }

    public void EndMatch()
    {
        // deduct from inventory used bombs (as applicable)
        var numBombsUsed = _triclops[_userIdx].NumBombsUsed;
        // Bombs are taken from the profile only when at least one was used.
        if (numBombsUsed > 0)
        {
            ccProfile.Current.UseItem(ccInventoryItemType.Bomb, numBombsUsed);
        }

        // save match result
        MatchResult.PlayerTriclopsID = PlayerData.ID;
        MatchResult.HomeTeam = HomeTeamHud.Country;
        MatchResult.AwayTeam = AwayTeamHud.Country;
        MatchResult.FinalHomeScore = HomeTeamScore;
        MatchResult.FinalAwayScore = AwayTeamScore;
        // Energy is truncated to an int.
        MatchResult.PlayerFinalEnergy = (int)_triclops[_userIdx].Energy;
        MatchResult.CpuSide = _aiHelper.CpuSide;
        MatchResult.MatchType = MatchType;
        MatchResult.IsQuickPlay = IsQuickPlay;
        MatchResult.IsRematch = IsRematch;
        MatchResult.IsMatchComplete = true; // if we're here, this means the match and the sudden death are complete
        MatchResult.NumBombsUsed = numBombsUsed;

        // Season results advance the league through ccSeason and are also cached as JSON in the
        // profile; every other match type goes to the arcade records.
        if (MatchType == ccMatchType.Season)
        {
            // advance league
            if (IsRematch)
            {
                ccSeason.Instance.SetResultRematch(MatchResult);
            }
            else
            {
                ccSeason.Instance.SetResult(MatchResult);
            }
            
            ccProfile.MatchResultCache = MatchResult.GetData();
        }
        else
        {
            ccArcadeRecords.Instance.SetResult(MatchResult);
        }

        // Cleared after any match so the next season match is not treated as a rematch.
        IsRematch = false;

        ccMatchOverScene.MatchResult = MatchResult;
        ccMatchOverScene.MatchType = MatchType;

        // In sudden death the label keeps its sudden-death text instead of being reset to 0.
        if (!IsSuddenDeath)
        {
            _timeRemaining = 0f;
            _scoreWidget.TimeLabel.text = _timeRemaining.ToString();    
        }
        
        _endWidget.Show();
        _sfxHelper.PlayFulltime();

        // Over makes TriggerResetForKickoff, TriggerGoal and ResumeMatch refuse to act.
        MatchState = ccMatchState.Over;
        
        MatchCompleted.Raise();
    }

    public void QuitMatch()
    {
        if (_startWidget.IsVisible)
            _startWidget.Hide();

        if (_goalWidget.IsVisible)
            _goalWidget.Stop();
        
        _sfxHelper.PlayCrowd();
        
        // A quit is recorded as a 0–5 defeat of the home side, then finished through the normal
        // EndMatch path.
        HomeTeamScore = 0;
        AwayTeamScore = 5;

        MatchResult.IsForfeit = true;
        
        EndMatch();
    }

    public void TriggerSuddenDeath()
    {
        // Sudden_Death is neither Live nor Over, so the start widget's ResumeMatch call is
        // accepted and takes the sudden-death branch.
        MatchState = ccMatchState.Sudden_Death;
        
        IsSuddenDeath = true;
        
        _matchTimer.Stop();
        
        _timeRemaining = 0f;

        _scoreWidget.TimeLabel.text = "--";

        _sfxHelper.PlayFulltime();
        // When this widget exits, TriggerResetForKickoff sets up the next kickoff.
        _suddenDeathWidget.Show();
    }

    public void TriggerGoal(ccSide sideConcededGoal)
    {
        // Goals outside Live are dropped, so nothing scores during the goal animation or after the
        // match.
        if (MatchState != ccMatchState.Live)
        {
            Debug.Log("MD: cannot trigger goal when state is " + MatchState);
            return;
        }

        MatchState = ccMatchState.Goal;

        var triggerColor = Color.red;
        var textColor = Color.white;

        ccSide scoringSide;
        ccCountries country;

        // The conceding side identifies the scorer: a home concession is an away goal.
        if (sideConcededGoal == ccSide.Home)
        {
            AwayTeamScore++;
            country = AwayTeamHud.Country;
            scoringSide = ccSide.Away;
            triggerColor = _awayColors[0];
            textColor = _awayColors[1];
        }
        else
        {
            HomeTeamScore++;
            country = HomeTeamHud.Country;
            scoringSide = ccSide.Home;
            triggerColor = _homeColors[0];
            textColor = _homeColors[1];
        }
        
        // The goal entry stores elapsed seconds: with MatchDuration 30 and 18 s left, MatchTime is
        // 12, and sudden-death goals get the full duration. IsCPU is true when the conceding side
        // is not the CPU's.
        _scoreWidget.SetScore(HomeTeamScore, AwayTeamScore);
        
        // add goal
        MatchResult.Goals.Add(new ccGoalData
        {
            MatchTime = (int)(MatchDuration - _timeRemaining),
            CountryIndex = (int)country,
            IsCPU = (_aiHelper.CpuSide != sideConcededGoal)
        });
        
        // make ball white
        _ball.SetPhysics(true);

        // raise event to notify that a goal has been scored by the team on side <side>
        ccGoalObserver.Instance.TriggerGoal(scoringSide, country);

        _matchTimer.Pause();

        _goalWidget.Trigger(triggerColor, textColor);

        _stadium.TriggerCheer();
        _sfxHelper.PlayCheer();

        GoalScored.Raise(scoringSide);
    }

    public void TriggerResetForKickoff()
    {
        // Once the match is over, no new kickoff is set up.
        if (MatchState == ccMatchState.Over)
        {
            Debug.Log("MD: cannot reset game when state is " + MatchState);
            return;
        }
        
        // The reset itself happens in the shade's EnterCompleted handler, once the screen is
        // covered.
        _shadeWidget.Show();
    }
    
    private void resetForKickoff()
    {
        // Players, ball and camera are repositioned while the shade covers the screen; hiding the
        // shade is the last step.
        for (int i = 0; i < 2; i++)
        {
            _triclops[i].ResetForKickoff();
        }
        
        _ball.ResetForKickoff();

        _camera.ResetToTarget();
        
        _startWidget.Show();

        _sfxHelper.PlayKickoff();
        
        _shadeWidget.Hide();
    }
}
