/*
 * Shows one leaderboard page. When its enter animation finishes, it queries the Parse
 * "PlayerStats" table for the top rows in the column chosen by Type and Division. It then fills
 * the row widgets and swaps the loading panel for the scrollable list. Show and Hide play the
 * enter and exit animations, each stopping the other, and raise Entered or Exited when done. After
 * a successful fetch the results are kept for CacheDuration seconds, and entering again within
 * that time sends no new query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;

public class ccLeaderboardsWidget : MonoBehaviour
{
    #region constants

    /// <summary>
    /// Seconds a query may run before the loading label switches to the error text and the fetch is
    /// abandoned.
    /// </summary>
    public const float FETCH_TIMEOUT = 30.0f;

    /// <summary>
    /// Indexed by Division-1, so divisions 1 to 3 map to the three per-division columns;
    /// MatchesPlayed and SeasonsPlayed use a single column instead.
    /// </summary>
    private static readonly string[] _columnKeys_Championships = new string[] {"NumLeagueWins_Div1", "NumLeagueWins_Div2", "NumLeagueWins_Div3"};
    private static readonly string[] _columnKeys_MatchWins = new string[] { "NumMatchWins_Div1", "NumMatchWins_Div2", "NumMatchWins_Div3"};
    private static readonly string[] _columnKeys_Goals = new string[] { "MostGoals_Div1", "MostGoals_Div2", "MostGoals_Div3"};
    
    private const string _columnKey_MatchesPlayed = "NumMatches";
    private const string _columnKey_SeasonsPlayed = "Season";
    
    #endregion

    #region editor fields/methods

    public int Index;
    public string Title;
    
    public ccLeaderboardType Type;
    public int Division;
    
    public ccScrollButton Scroll;
    
    public GameObject ObjectToScroll;

    public GameObject ScrollContainer;
    public GameObject LoadingContainer;
    public UILabel LoadingLabel;
    public GameObject LoadingSymbol;
    
    public ccLeaderboardRow[] Rows;
    
    /// <summary>
    /// Set only after a successful fetch; its default value makes the cache count as invalid on
    /// first entry.
    /// </summary>
    public DateTime LastFetched;
    
    public ccTranslateTransform EnterTransform;
    public ccTranslateTransform ExitTransform;
    
    #endregion

    #region events

    public Action<ccLeaderboardsWidget> Entered;
    public Action<ccLeaderboardsWidget> Exited;

    #endregion

    #region private fields

    private DateTime _fetchTimestamp;
    /// <summary>
    /// Copied from Rows.Length in Awake and used as the query limit, so the number of row widgets
    /// decides how many players are fetched.
    /// </summary>
    private int _numRows;

    private Vector2 _scrollPosition;

    #endregion

    #region public fields

    public float UpperLimit = 650.0f;
    public float LowerLimit = 250.0f;
    public float DeltaScale = 1.1f;
    public int CacheDuration = 1*60;
    public float AnimDuration = 1.0f;
    public float OnScreenY = -1.4f;
    public float OffScreenY = -8.0f;

    #endregion

    #region properties
    
    public bool IsCacheInvalid
    {
        get
        {
            // Example: with CacheDuration 60, a fetch 45 s ago is still valid and one 60 s ago is
            // not.
            return (DateTime.Now - LastFetched).TotalSeconds >= CacheDuration;
        }
    }
    
    public string LocalizedTitle
    {
        get
        {
            switch (Type)
            {
                case ccLeaderboardType.Championships :
                    return ccStrings.HIGHSCORE_MOST_CHAMPS;
                
                case ccLeaderboardType.Goals :
                    return ccStrings.HIGHSCORE_MOST_GOALS;

                case ccLeaderboardType.MatchesPlayed:
                    return ccStrings.HIGHSCORE_MOST_MATCHES;

                case ccLeaderboardType.SeasonsPlayed:
                    return ccStrings.HIGHSCORE_MOST_SEASONS;
                
                // MatchWins has no case here either, so it also returns the editor Title.
                default:
                    Debug.Log("LeaderboardsWidget: could not localize title! Returning default title");
                    return Title;
            }
        }
    }

    #endregion

    #region unity methods
    
    public void Awake()
    {
        Scroll.Dragged += delegate (Vector2 delta)
        {
            // Drag example: y at 600 and delta.y of 100 gives 600 + 100 × 1.1 = 710, clamped to
            // UpperLimit 650.
            _scrollPosition = ObjectToScroll.transform.localPosition;
            _scrollPosition.y += delta.y * DeltaScale;
            _scrollPosition.y = Mathf.Clamp(_scrollPosition.y, LowerLimit, UpperLimit);
            ObjectToScroll.transform.localPosition = _scrollPosition;
        };

        _numRows = Rows.Length;

        for (int i = 0; i < _numRows; i++)
        {
            // Rows are numbered from 1 in array order, matching result rank i+1 in
            // FetchHighscores.
            Rows[i].RowNumber = i+1;
            Rows[i].Reset();
        }

        EnterTransform.Completed += delegate(ccTransformBase transform)
        {
            Entered.Raise(this);
            
            // Started by name so the StopCoroutine("FetchHighscores") calls inside the coroutine
            // can end it; the fetch begins only once the enter animation has finished.
            StartCoroutine("FetchHighscores");
        };
        
        ExitTransform.Completed += delegate(ccTransformBase transform)
        {
            Exited.Raise(this);
        };
        
        // Only the loading panel is visible at first; the list appears after a successful fetch.
        ccUtils.Hide(ScrollContainer);
        ccUtils.Show(LoadingContainer);
    }
    
    #endregion

    #region public methods

    public void Show()
    {
        // Stopping the other transform keeps the two animations from moving the widget at the same
        // time.
        if (ExitTransform.IsPlaying)
            ExitTransform.Stop();
        
        EnterTransform.Play(false);
    }
    
    public void Hide()
    {
        if (EnterTransform.IsPlaying)
            EnterTransform.Stop();
        
        ExitTransform.Play(false);
    }

    public IEnumerator FetchHighscores()
    {
        if (!IsCacheInvalid)
        {
            Debug.Log("LeaderboardWidget: Fetch cancelled, using cached data.");
            // StopCoroutine on its own name takes effect at the following yield, so the code after
            // that yield is not reached.
            StopCoroutine("FetchHighscores");
            yield return null;
        }
        
        // If Type matches none of the cases, the column stays empty.
        string column = string.Empty;
        switch (Type)
        {
            case ccLeaderboardType.Championships:
                column = _columnKeys_Championships[Division-1];
                break;

            case ccLeaderboardType.MatchWins:
                column = _columnKeys_MatchWins[Division-1];
                break;
            
            case ccLeaderboardType.Goals:
                column = _columnKeys_Goals[Division-1];
                break;

            case ccLeaderboardType.MatchesPlayed:
                column = _columnKey_MatchesPlayed;
                break;

            case ccLeaderboardType.SeasonsPlayed:
                column = _columnKey_SeasonsPlayed;
                break;
        }

        LoadingLabel.text = ccStrings.HIGHSCORE_LOADING;
        _fetchTimestamp = DateTime.Now;
        
        // Highest values first, limited to the row count, so result i belongs in Rows[i].
        var query = ParseObject.GetQuery("PlayerStats")
            .OrderByDescending(column)
            .Limit(_numRows);

        var queryTask = query.FindAsync();

        // Polled once per frame rather than blocking, so the UI keeps running while the task is
        // pending.
        while (!queryTask.IsCompleted)
        {
            if ((DateTime.Now - _fetchTimestamp).TotalSeconds >= FETCH_TIMEOUT)
            {
                StopCoroutine("FetchHighscores");
                
                setFetchError();
                
                Debug.Log("LeaderboardsWidget: timed out while trying to fetch data");
            }
            yield return null;
        }

        if (queryTask.IsFaulted)
        {
            Debug.Log("LeaderboardsWidget: exception thrown. Details are the following: ");
            // Each inner exception is logged; a ParseException also reports its Parse error code.
            foreach (var e in queryTask.Exception.InnerExceptions)
            {
                if (e is ParseException)
                {
                    var exc = (ParseException) e;
                    Debug.Log("LeaderboardsWidget: Code: " + exc.Code + ", Message: " + exc.Message);
                }
                else
                {
                    Debug.Log("LeaderboardsWidget: Code: Message: " + e.Message);
                }
            }
            
            StopCoroutine("FetchHighscores");
            
            // LastFetched is not updated on failure, so the next entry queries again.
            setFetchError();
            
            yield return null;
        }

        var results = queryTask.Result.ToList();

        var resultCount = results.Count;
        for (int i = 0; i < resultCount; i++)
        {
            if (i >= _numRows)
                break;

            int value = results[i].Get<int>(column);
            // Players with zero or negative values are skipped, leaving that row in its reset
            // state; later results still go to their own index.
            if (value <= 0)
                continue;

            var nickname = results[i].Get<String>("Nickname");
            var teamIdx = results[i].Get<int>("TeamIdx");

            Rows[i].NicknameLabel.text = nickname.ToUpper();
            // "#,###" groups thousands, e.g. 12345 becomes "12,345" with the current culture's
            // separator.
            Rows[i].ValueLabel.text = (value == 0 ? "0" : value.ToString("#,###"));
            Rows[i].Flag.Country = (ccCountries)teamIdx;
            ccUtils.Show(Rows[i].Flag.gameObject);
        }

        ccUtils.Show(ScrollContainer);
        ccUtils.Hide(LoadingContainer);

        // Stamped after the rows are filled, which starts the CacheDuration window.
        LastFetched = DateTime.Now;
    }

    #endregion
    
    #region private methods

    /// <summary>
    /// Puts the error text, upper-cased, in the loading label; the loading panel stays shown and
    /// the list stays hidden.
    /// </summary>
    private void setFetchError()
    {
        var detail = ccStrings.HIGHSCORE_LOADING_ERROR.ToUpperInvariant();
        
        LoadingLabel.text = detail.ToUpper();
    }

    #endregion
}
