/*
 * Shows the outcome of a finished match: scores, flags, triclops moods and, for season matches, an
 * animated count of coins and XP earned plus a paid rematch. The static MatchResult is read in
 * Start, and Awake replaces a null result with a default one so Start can still run. For season
 * matches the coins label first shows the balance before the reward. A timer started in Start and
 * ticked by Update then begins both count animations after CounterStartDelay, and when the coin
 * count finishes the label shows the final balance. Continue records the season result before
 * picking the next scene, while quick play goes back instead.
 */
using UnityEngine;


public class ccMatchOverScene : ccScene
{
    // Properties ==================================================================
    // NOTE: Values will be set by ccGameController before the Scene is loaded.
    public static ccMatchType MatchType = ccMatchType.Arcade;
    public static ccMatchResult MatchResult;
    public GameObject   TeamContainer;
    public GameObject   CoinsContainer;
    public UILabel      MatchOutcomeLabel;
    public UILabel      HomeScoreLabel;
    public UILabel      AwayScoreLabel;
    public UILabel      CoinsLabel;   
    public UILabel      RematchLabel;
    public UILabel      RematchCostLabel;   
    public UIButton     RematchButton;
    public GameObject   ReplayButton;
    public ccFlag       HomeFlag;
    public ccFlag       AwayFlag;
    public ccTriclopsViewWidget HomeTriclops;
    public ccTriclopsViewWidget AwayTriclops;
    public ccCountAnimator  Counter_XP;
    public ccCountAnimator  Counter_Coins;
    public float        CounterStartDelay = 1f;
    private ccIapWidget     _iapWidget;
    private ccCoinsWidget   _coinWidget;
    private ccTimer         _counterDelayTimer;
    private int             _rematchCost;
    private bool            _isFirstCountCompleted;
    /// <summary>
    /// Only the tie entry is read; the win and loss texts come from ccStrings.
    /// </summary>
    string[] _matchOutcomes = new string[]{
        "YOU WON!",
        "YOU LOST!",
        "YOU TIED"
    };


    // Methods =====================================================================
    public override void Awake()
    {
        ShouldExcludeFromSceneStack = true;
        // In case MatchResult is null
        if (MatchResult == null)
        {
            MatchResult = new ccMatchResult();
        }
        base.Awake();
        if (ccAudioManager.Instance != null)
        {
            ccAudioManager.Instance.PlayTheme();
        }
        // Stays hidden unless Start finds a recording available.
        ccUtils.Hide(ReplayButton);

    }

    
    public override void Start()
    {
        if (ccEveryplayManager.Instance.IsRecordingAvailable)
        {
            ccUtils.Show(ReplayButton);
        }
        else
        {
            // Without a replay button, the team container moves to the world origin.
            TeamContainer.transform.position = Vector2.zero;
        }
        int homeScore = MatchResult.FinalHomeScore;
        int awayScore = MatchResult.FinalAwayScore;
        HomeScoreLabel.text = homeScore.ToString();
        AwayScoreLabel.text = awayScore.ToString();
        HomeFlag.Country = MatchResult.HomeTeam;
        AwayFlag.Country = MatchResult.AwayTeam;
        HomeTriclops.Country = MatchResult.HomeTeam;
        AwayTriclops.Country = MatchResult.AwayTeam;
        if (MatchResult.MatchOutcome == ccMatchOutcome.Win)
        {
            HomeTriclops.Emotion = ccTriclopsEmotion.Happy;
            AwayTriclops.Emotion = ccTriclopsEmotion.Sad;
            MatchOutcomeLabel.text = ccStrings.YOU_WON;
        }
        else if (MatchResult.MatchOutcome == ccMatchOutcome.Tie)
        {
            HomeTriclops.Emotion = ccTriclopsEmotion.Normal;
            AwayTriclops.Emotion = ccTriclopsEmotion.Normal;
            MatchOutcomeLabel.text = _matchOutcomes[2];
        }
        else
        {
            HomeTriclops.Emotion = ccTriclopsEmotion.Sad;
            AwayTriclops.Emotion = ccTriclopsEmotion.Happy;
            MatchOutcomeLabel.text = ccStrings.YOU_LOST;
        }
        ccCountryHelper helper = FindObjectOfType<ccCountryHelper>();
        ccCountry homeCountry = helper.GetCountry(MatchResult.HomeTeam);
        ccCountry awayCountry = helper.GetCountry(MatchResult.AwayTeam);
        ccMatchKitColor homeColor = homeCountry.HomeKitColor;
        ccMatchKitColor awayColor = awayCountry.HomeKitColor;
        // Compares the two teams' home kit colours; equal colours pass true to the away triclops'
        // Refresh, while the home triclops always gets false.
        bool  conflict = (homeColor == awayColor);
        HomeTriclops.Refresh(false);
        AwayTriclops.Refresh(conflict);
        // Rematch button
        if (MatchResult.MatchType == ccMatchType.Season)
        {
            ccSeason season = ccSeason.Instance;
            _rematchCost = season.RematchCost;
            RematchCostLabel.text = ccUtils.Pluralize(_rematchCost, "coin", "#,###");
            // The balance before the reward is found by subtracting the reward from the current
            // coins. For example, 1,200 coins with a 200 reward first shows 1,000, the counter
            // animates 200, and the label then shows 1,200.
            int rewardCoins     = ccSeason.CalculateCoins(MatchResult, season.Division);
            int initCoins       = ccProfile.Current.Coins - rewardCoins;
            int totalCoins      = ccProfile.Current.Coins;
            int rewardXP        = ccSeason.CalculateXP(MatchResult);
            // The format "#,##0" shows a zero balance as 0 rather than an empty string.
            CoinsLabel.text     = initCoins.ToString("#,##0");
            Counter_Coins.ValueLabel.text = string.Empty;
            // Set up count animators
            Counter_Coins.Completed += (counter)=>
            {
                // totalCoins was captured in Start, so this shows the balance as it stood when the
                // scene started.
                CoinsLabel.text = totalCoins.ToString("#,##0");
            };
            // Delay
            _counterDelayTimer = new ccTimer();
            _counterDelayTimer.Completed += (timer)=>
            {
                // Both counters start together once the delay has passed.
                Counter_Coins.StartCount(rewardCoins);
                Counter_XP.StartCount(rewardXP);
            };
            _counterDelayTimer.Start(CounterStartDelay);
        }
        else
        {
            // A zero cost means any non-negative balance passes the rematch coin check.
            _rematchCost = 0;
            CoinsLabel.text = string.Empty;
            Counter_Coins.ValueLabel.text = string.Empty;
            RematchCostLabel.text = string.Empty;
            ccUtils.Hide(CoinsContainer);
        }
        // IAP manager
        _coinWidget = FindObjectOfType<ccCoinsWidget>();
        _iapWidget = FindObjectOfType<ccIapWidget>();
        // Showing the purchase widget turns on coin auto-refresh; hiding it leaves that setting
        // unchanged.
        _iapWidget.VisibilityChanged += (isVisible)=>
        {
            if (isVisible)
            {
                _coinWidget.IsAutoRefreshEnabled = true;
            }
        };
    }
    
    
    public override void Update()
    {
        // Escape acts as continue here, and base.Update is not called.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HandleContinuePressed();
        }
        // The timer exists only for season matches, hence the null check.
        if (_counterDelayTimer != null)
        {
            _counterDelayTimer.Update();
        }
    }
    
    
    public void HandleContinuePressed()
    {
        if (ccMatchDirector.MatchType == ccMatchType.Season)
        {
            // The result is recorded first, so season.IsComplete is read only after this match has
            // been applied.
            finalizeResult();
            ccSeason season = ccSeason.Instance;
            string nextScene = season.IsComplete ? "SeasonCompleteScene" : "SeasonScene";
            ccSceneManager.Instance.Push(this, nextScene);
        }
        else
        {
            if (ccMatchDirector.IsQuickPlay)
            {
                // Quick play goes back to the previous scene instead of pushing the arcade scene.
                ccSceneManager.Instance.Back(this);
            }
            else
            {
                ccSceneManager.Instance.Push(this, "ArcadeScene");
            }
        }
    }
    
    
    public void HandleHomePressed()
    {
        ccSceneManager.Instance.Push(this, "MainScene");
    }
    
    
    public void HandleRematchPressed()
    {
        
        // Equal coins are enough: a cost of 5 with 5 coins allows the rematch and leaves 0.
        bool hasCoins = _rematchCost <= ccProfile.Current.Coins;
        if (hasCoins)
        {
            // Only season rematches deduct and save coins; other match types replay for free.
            if (MatchType == ccMatchType.Season)
            {
                // Deduct rematch cost
                ccProfile.Current.SpendCoins(_rematchCost);
                ccProfile.Save();
            }
            ccMatchDirector.IsRematch = true;
            ccSceneManager.Instance.Push(this, "GameScene");
        }
        else
        {
            _iapWidget.Show();
        }
    }
    
    
    public override void HandleBack()
    {
        // Back closes an open purchase widget first; otherwise the default back runs.
        if (_iapWidget.IsVisible)
        {
            _iapWidget.Hide();
        }
        else
        {
            base.HandleBack();
        }
    }
    
    
    public void HandleReplay()
    {
        ccEveryplayManager.Instance.ShowReplay();
    }
    
    
    // Private =====================================================================
    private void finalizeResult()
    {
        // Reads the result and player data from ccMatchDirector, not from this scene's static
        // MatchResult.
        ccMatchResult result = ccMatchDirector.MatchResult;
        ccTriclopsData playerData = ccMatchDirector.PlayerData;
        ccSeason.Instance.FinalizeResult(result, playerData);
    }
}
