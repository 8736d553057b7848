/*
 * Keeps one persistent object that sends analytics events, error and exception records, and the
 * player's stats row to Parse. Awake keeps the first instance across scene loads and destroys
 * later copies. Start decides IsEnabled, and every public logging and sync call returns early
 * while it is false. Error and exception records share one timestamp that allows one of them per
 * ErrorLogWait. SyncPlayerStats starts a named coroutine that finds the player's PlayerStats row,
 * fills it through ccPlayerStats.GetParseObject and saves it. Each exit of that coroutine goes
 * through terminateSyncPlayerStats, which clears IsSyncInProgress so a later sync can start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

public class ccParseManager : MonoBehaviour
{
    // STATIC FIELDS
    private static ccParseManager _instance;
    public int SyncTimeout = 120;
    /// <summary>
    /// Starts at construction time, so no error or exception is sent until ErrorLogWait has passed
    /// after the object is created.
    /// </summary>
    public DateTime ErrorLogTime = DateTime.Now;
    public TimeSpan ErrorLogWait = TimeSpan.FromSeconds(10);

    // STATIC  
    public static ccParseManager Instance
    {
        get { return _instance; }
    }

    // METHODS
    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // The surviving instance outlives scene loads and is what Instance returns. A copy
            // brought in by a reloaded scene destroys its own game object.
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public bool IsEnabled { get; private set; }
    public bool IsSyncInProgress { get; private set; }
    public DateTime SyncStartTime { get; private set; }
    /// <summary>
    /// Time since the last sync began; it keeps growing after the sync ends, because SyncStartTime
    /// is set only when a sync starts.
    /// </summary>
    public TimeSpan SyncElapsed { get { return DateTime.Now - SyncStartTime; } }
    /// <summary>
    /// True once more than ErrorLogWait has passed since ErrorLogTime; with 10 s, a call 4 s after
    /// the last log is refused.
    /// </summary>
    public bool IsErrorLogAllowed { get { return DateTime.Now - ErrorLogTime > ErrorLogWait; } }

    public void Start()
    {
        // the current hack around the speed hack in Parse.com
        if (Application.platform == RuntimePlatform.Android &&
            ccProfile.Current != null)
        {
            // On Android with a loaded profile, all Parse calls are switched off once the profile
            // holds 100,000,000 coins or more. Otherwise, including when no profile exists yet,
            // they stay on. The value is decided once here and not re-checked later.
            IsEnabled = ccProfile.Current.Coins < 100000000;
        }
        else
        {
            IsEnabled = true;
        }
    }

    public void LogAppOpen()
    {
        if (!IsEnabled)
            return;

        // The returned task is not awaited, so a failed send is not seen here.
        ParseAnalytics.TrackAppOpenedAsync();
    }

    public void LogScreenChange(string currentScreen, string duration)
    {
        if (!IsEnabled)
            return;
        
        Dictionary<string, string> dimensions = new Dictionary<string, string>()
        {
            { "Scene Name", currentScreen },
            { "Duration", duration }

        };
        ParseAnalytics.TrackEventAsync("Scene Changes", dimensions);
    }

    public void LogIAP(string sku)
    {
        if (!IsEnabled)
            return;
        
        // Requires ccProfile.Current; the player ID and season number go out as string dimensions
        // alongside the SKU.
        string playerId = ccProfile.Current.PlayerId;
        string season = ccProfile.Current.SeasonNumber.ToString();
        Dictionary<string, string> dimensions = new Dictionary<string, string>()
        {
            { "SKU", sku },
            { "PlayerID", playerId },
            { "Season", season }
        };
        ParseAnalytics.TrackEventAsync("IAPs", dimensions);
    }

    public void LogTriclopsUpgrade(string type, int level)
    {
        if (!IsEnabled)
            return;
        
        string playerId = ccProfile.Current.PlayerId;
        string season = ccProfile.Current.SeasonNumber.ToString();
        Dictionary<string, string> dimensions = new Dictionary<string, string>()
        {
            { "Type", type },
            { "Level", level.ToString() },
            { "PlayerID", playerId },
            { "Season", season }
        };
        ParseAnalytics.TrackEventAsync("Triclops Upgrades", dimensions);
    }

    public void LogBombPurchase()
    {
        if (!IsEnabled)
            return;
        
        string playerId = ccProfile.Current.PlayerId;
        string season = ccProfile.Current.SeasonNumber.ToString();
        Dictionary<string, string> dimensions = new Dictionary<string, string>()
        {
            { "PlayerID", playerId },
            { "Season", season }
        };
        ParseAnalytics.TrackEventAsync("Bomb Purchases", dimensions);
    }

    public void LogError(string output, string stackTrace)
    {
        if (!IsEnabled)
            return;
        
        if (!IsErrorLogAllowed)
        {
            // Seconds still to wait: with a 10 s wait and the last log 4 s ago, this prints 6.
            double waitTime = ErrorLogWait.TotalSeconds - (DateTime.Now - ErrorLogTime).TotalSeconds;
            Debug.Log("Error log not allowed. Time left: " + waitTime);
            return;
        }

        ParseObject data = new ParseObject("Errors");
        data["Output"] = output;
        data["StackTrace"] = stackTrace;
        data["Version"] = Garvitro.Instance.Version.ToString();
        data["Platform"] = Application.platform.ToString();
        // Saved without waiting. The timestamp below is set whether or not the save later
        // succeeds, and it also holds back LogException, because both methods share ErrorLogTime.
        data.SaveAsync();

        ErrorLogTime = DateTime.Now;
    }

    public void LogException(string output, string stackTrace)
    {
        if (!IsEnabled)
            return;
        
        if (!IsErrorLogAllowed)
        {
            double waitTime = ErrorLogWait.TotalSeconds - (DateTime.Now - ErrorLogTime).TotalSeconds;
            Debug.Log("Exception log not allowed. Time left: " + waitTime);
            return;
        }

        ParseObject data = new ParseObject("Exceptions");
        data["Output"] = output;
        data["StackTrace"] = stackTrace;
        data["Version"] = Garvitro.Instance.Version.ToString();
        data["Platform"] = Application.platform.ToString();
        data.SaveAsync();

        ErrorLogTime = DateTime.Now;
    }

    public void SyncPlayerStats()
    {
        // Without its Parse id (ccParseLogin gives it) the player's row can't be found, and a second row would be added.
        if (!IsEnabled || !ccProfile.HasPlayerId)
            return;
        
        // concurrency risk, must terminate the syncPlayerStats like this so it doesn't
        // matter if it's yielded. Check the method terminateSyncPlayerStats.
        if (IsSyncInProgress)
        {
            Debug.Log("ParseManager: sync already in progress... ignoring request");
            return;
        }

        // Started by name so that terminateSyncPlayerStats can stop it with StopCoroutine using
        // the same name.
        StartCoroutine("syncPlayerStats");
    }

    private IEnumerator syncPlayerStats()
    {
        // sync has started
        IsSyncInProgress = true;
        // These run before the coroutine's first yield, so a second SyncPlayerStats call in the
        // same frame is already refused.
        SyncStartTime = DateTime.Now;

        // do a query by player ID
        string playerId = ccProfile.Current.PlayerId;
        ParseObject data = null;
        ParseQuery<ParseObject> dataQuery = ParseObject.GetQuery("PlayerStats").WhereEqualTo("PlayerID", playerId);
        // FirstOrDefaultAsync gives null when no row matches the player ID, and that null leads to
        // a new row below.
        Task<ParseObject> dataTask = dataQuery.FirstOrDefaultAsync();
        bool findError = false;
        // Each pass yields on the task and then checks it for failure; the loop ends once the task
        // has completed in any state, since a faulted or cancelled task also counts as completed.
        while (!dataTask.IsCompleted)
        {
            yield return dataTask.AsCoroutine();
            if (dataTask.IsFaulted || dataTask.IsCanceled)
            {
                // something went wrong with the query
                string label = "parseManager-findError";
                foreach (var e in dataTask.Exception.InnerExceptions)
                {
                    // Inner exceptions are handled in turn. Parse errors are logged and followed
                    // by a 0.5 s pause before the next one, while any other exception ends the
                    // sync at once.
                    ParseException parseException = e as ParseException;
                    if (parseException != null)
                    {
                        NDebug.Log(label, "Error: " + parseException.Code);
                        // An expired session starts a new login; the sync then ends, and the next
                        // one finds the row.
                        if (parseException.Code == ParseException.ErrorCode.InvalidSessionToken)
                        {
                            ccParseLogin.Instance.LogInUser();
                        }
                    }
                    else
                    {
                        NDebug.Log(label, "Something went wrong: " + e.Message);
                        terminateSyncPlayerStats();
                        yield break;
                    }

                    yield return new WaitForSeconds(0.5f);
                }
                // Reached only when every inner exception was a Parse error.
                findError = true;
            }
            else
            {
                if (dataTask.IsCompleted)
                {
                    NDebug.Log("ParseManager", "Find success");
                }
                else
                {
                    NDebug.Log("ParseManager", "Didn't find any leaderboard entries");
                }
                // Result is the matched row or null.
                data = dataTask.Result;
            }
        }

        // A failed lookup saves nothing, since a new row would duplicate the player's.
        if (findError)
        {
            terminateSyncPlayerStats();
            yield break;
        }

        // create a new set of stats
        if (data == null)
        {
            data = new ParseObject("PlayerStats");
        }

        // save the data to parse
        data = ccPlayerStats.GetParseObject(data);
        Task dataSave = data.SaveAsync();
        while (!dataSave.IsCompleted)
        {
            yield return dataSave.AsCoroutine();
            // Handled like the query failures except that nothing is flagged, so after Parse
            // errors the coroutine still reaches the final terminate call.
            if (dataSave.IsFaulted || dataSave.IsCanceled)
            {
                // something went wrong with the query
                string label = "parseManager-saveError";
                foreach (var e in dataSave.Exception.InnerExceptions)
                {
                    ParseException parseException = e as ParseException;
                    if (parseException != null)
                    {
                        NDebug.Log(label, "Error: " + parseException.Code);
                        if (parseException.Code == ParseException.ErrorCode.InvalidSessionToken)
                        {
                            ccParseLogin.Instance.LogInUser();
                        }
                    }
                    else
                    {
                        NDebug.Log(label, "Something went wrong: " + e.Message);
                        terminateSyncPlayerStats();
                        yield break;
                    }

                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                NDebug.Log("ParseManager", "Save success");
            }
        }

        terminateSyncPlayerStats();
    }

    private void terminateSyncPlayerStats()
    {
        IsSyncInProgress = false;
        // Called from inside the coroutine just before it ends. Clearing the flag and stopping the
        // routine by name lets the next SyncPlayerStats start a fresh run.
        StopCoroutine("syncPlayerStats");
        Debug.Log("ParseManager: terminated sync routine.");
    }
}
