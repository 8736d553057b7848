/*
 * Holds the player's career stats: matches and seasons played, plus league wins, match wins, goals
 * and best season goals for divisions 1 to 3. A lazily loaded static instance is read from a file
 * whose format is picked by the app version stored in PlayerPrefs. Save writes it back as BSON,
 * records the current version and can trigger a Parse sync. Set folds in single match or season
 * results, and RefreshFromRecords rebuilds the counts from saved season records. GetParseObject
 * copies the instance onto the Parse row that ccParseManager saves.
 */
using System;
using Parse;
using UnityEngine;

public class ccPlayerStats
{
    // CONSTS
    private const string SAVEVERSION_KEY = "playerstats:savegame_version";

    // STATIC FIELDS
    private static ccPlayerStats _instance;

    // STATIC PROPERTIES (SINGLETON)
    public static ccPlayerStats Instance
    {
        get
        { 
            // Load leaves _instance null when there is no current profile or the loader returns
            // null, so Instance can return null and will try loading again on the next access.
            if (_instance == null) 
            {
                Load(); 
            }

            return _instance; 
        }
    }

    // STATIC PROPERTIES (PREFS)
    public static string SaveVersion
    {
        get
        {
            if (PlayerPrefs.HasKey(SAVEVERSION_KEY))
            {
                return PlayerPrefs.GetString(SAVEVERSION_KEY);
            }

            // A missing key means no versioned save exists yet; "0.0.0" is below 0.6.0, so Load
            // then takes the plain JSON path.
            return "0.0.0";
        }
        set
        {
            PlayerPrefs.SetString(SAVEVERSION_KEY, value);
            // Written immediately so the stored version matches the file just saved.
            PlayerPrefs.Save();
        }
    }

    // STATIC METHODS
    public static void ClearKeys()
    {
        // Only the version key is removed; the stats file stays, and Load would then read it with
        // the plain JSON loader.
        PlayerPrefs.DeleteKey(SAVEVERSION_KEY);
    }

    // PROPERTIES  
    public int SeasonNumber { get; set; }
    public int DivisionNumber { get; set; }
    public int NumSeasonsPlayed { get; set; }
    public int NumMatchesPlayed {get; set; }
    public int NumLeagueWins_Div1 { get; set; }
    public int NumLeagueWins_Div2 { get; set; }
    public int NumLeagueWins_Div3 { get; set; }
    public int NumMatchWins_Div1 { get; set; }
    public int NumMatchWins_Div2 { get; set; }
    public int NumMatchWins_Div3 { get; set; }
    public int NumGoals_Div1 { get; set; }
    public int NumGoals_Div2 { get; set; }
    public int NumGoals_Div3 { get; set; }
    public int MostGoals_Div1 { get; set; }
    public int MostGoals_Div2 { get; set; }
    public int MostGoals_Div3 { get; set; }

    // METHODS
    public void Set(ccMatchResult result, int division)
    {
        // Only wins add to the per-division win and goal totals, and only for divisions 1 to 3;
        // every call, win or not, counts one match played.
        if (result.MatchOutcome == ccMatchOutcome.Win)
        {
            int goals = result.FinalPlayerScore;

            switch (division)
            {
            case 1:
                ++NumMatchWins_Div1;
                NumGoals_Div1 += goals;
                break;
            case 2:
                ++NumMatchWins_Div2;
                NumGoals_Div2 += goals;
                break;
            case 3:
                ++NumMatchWins_Div3;
                NumGoals_Div3 += goals;
                break;
            }
        }

        ++NumMatchesPlayed;
    }

    public void Set(ccSeasonResult result)
    {
        // Season and division are overwritten with the result's values, so after several calls
        // they hold those of the last result passed.
        SeasonNumber = result.SeasonNumber;
        DivisionNumber = result.DivisionNumber;

        ++NumSeasonsPlayed;

        int wins = result.Wins;
        int goalsScored = result.GoalsScored;

        switch (result.DivisionNumber)
        {
        case 1:
            // Keeps the best season goal total per division: 30 goals in division 2 against a
            // stored 25 stores 30, while 20 changes nothing.
            if (goalsScored > MostGoals_Div1)
            {
                MostGoals_Div1 = goalsScored;
            }
            break;
        case 2:
            if (goalsScored > MostGoals_Div2)
            {
                MostGoals_Div2 = goalsScored;
            }
            break;
        case 3:
            if (goalsScored > MostGoals_Div3)
            {
                MostGoals_Div3 = goalsScored;
            }
            break;
        }

        // A season counts as a league win when its wins reach the division's threshold from
        // ccSeason.GetWinsForChamp.
        if (wins >= ccSeason.GetWinsForChamp(result.DivisionNumber))
        {
            switch (result.DivisionNumber)
            {
                case 1: ++NumLeagueWins_Div1; break;
                case 2: ++NumLeagueWins_Div2; break;
                case 3: ++NumLeagueWins_Div3; break;
            }
        }
    }

    public void RefreshFromRecords()
    {
        // profile and season records must exists
        ccCountries country = ccProfile.Current.Country;
        // Records are looked up by the profile's country; when none are found, the current stats
        // are left unchanged.
        ccSeasonRecords seasonRecords = ccSeasonRecordsHelper.Load(country);
        if (seasonRecords == null)
        {
            Debug.Log("PlayerStats: no records found for " + country);
            return;
        }

        // found records so initialize me
        int numResults = seasonRecords.SeasonResult.Count;
        Debug.Log("PlayerStats: found records with " + ccUtils.Pluralize(numResults, "season"));
        // Built in a fresh object so that the live stats change only in one CopyFrom at the end.
        ccPlayerStats refreshStats = new ccPlayerStats();
        foreach (var result in seasonRecords.SeasonResult)
        {
            refreshStats.Set(result);
            // Set(ccSeasonResult) does not count matches, so each season's MatchesPlayed is added
            // here.
            refreshStats.NumMatchesPlayed += result.MatchesPlayed;
        }

        // pull info from the current season number
        refreshStats.SeasonNumber = ccProfile.Current.SeasonNumber;
        // Season and division come from the profile, replacing the values Set took from the last
        // record.
        refreshStats.DivisionNumber = ccProfile.Current.DivisionNumber;

        // copy the stats needed
        CopyFrom(refreshStats);
    }

    // flows from and to a real ccPlayerStats object
    public void CopyFrom(ccPlayerStats stats)
    {
        // Copies every stat property one by one; a property added to the class must also be added
        // here, or CopyFrom will leave it unchanged.
        SeasonNumber = stats.SeasonNumber;
        DivisionNumber = stats.DivisionNumber;
        NumSeasonsPlayed = stats.NumSeasonsPlayed;
        NumMatchesPlayed = stats.NumMatchesPlayed;
        NumLeagueWins_Div1 = stats.NumLeagueWins_Div1;
        NumLeagueWins_Div2 = stats.NumLeagueWins_Div2;
        NumLeagueWins_Div3 = stats.NumLeagueWins_Div3;
        NumMatchWins_Div1 = stats.NumMatchWins_Div1;
        NumMatchWins_Div2 = stats.NumMatchWins_Div2;
        NumMatchWins_Div3 = stats.NumMatchWins_Div3;
        NumGoals_Div1 = stats.NumGoals_Div1;
        NumGoals_Div2 = stats.NumGoals_Div2;
        NumGoals_Div3 = stats.NumGoals_Div3;
        MostGoals_Div1 = stats.MostGoals_Div1;
        MostGoals_Div2 = stats.MostGoals_Div2;
        MostGoals_Div3 = stats.MostGoals_Div3;
    }

    public static void Create()
    {
        // Replaces any loaded instance with zeroed stats; Save must be called to write them.
        _instance = new ccPlayerStats();
        Debug.Log("PlayerStats: successfully created player stats");
    }

    public static void Save(bool syncWithParse)
    {
        if (ccProfile.Current == null)
        {
            Debug.LogError("PlayerStats: trying to save when instance = null");
            return;
        }

        // The file is written before the version key, so both agree when the next Load picks a
        // format.
        save_R01();

        SaveVersion = Garvitro.Instance.Version.ToString();

        if (syncWithParse)
        {
            // The sync goes through ccParseManager, which ignores the request while it is
            // disabled, while the player has no ID, or while a sync is running.
            ccParseManager.Instance.SyncPlayerStats();
        }
    }

    // DEPRECATED: saves with normal json
    private static void save_R00()
    {
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(_instance);
        string path = ccProfile.GetPath(0, ccPathType.PlayerStats);
        ccFile.Save(json, path);
        Debug.Log("PlayerStats: successful saved stats using save_R00");
    }

    // saves with bson json
    private static void save_R01()
    {
        // This is the same path the plain JSON format uses, so SaveVersion alone decides how the
        // file is read.
        string path = ccProfile.GetPath(0, ccPathType.PlayerStats);
        ccFile.SaveBson(_instance, path);
        Debug.Log("PlayerStats: successful saved stats using save_R01");
    }

    public static void Load()
    {
        if (ccProfile.Current == null)
        {
            Debug.LogError("PlayerStats: cannot load records when profile doesn't exits");
            return;
        }

        // check to migrate the data if needed
        Version ver = new Version(SaveVersion);
        Version rev01 = new Version("0.6.0");
        // System.Version compares each part as a number, so 0.10.0 counts as newer than 0.6.0.
        if (ver >= rev01)
        {
            load_R01();
        }
        else
        {
            load_R00();
        }
    }

    // DEPRECATED: Loads json (no bson)
    private static void load_R00()
    {
        string path = ccProfile.GetPath(0, ccPathType.PlayerStats);
        string json = ccFile.Load(path);
        _instance = Newtonsoft.Json.JsonConvert.DeserializeObject<ccPlayerStats>(json);
        if (_instance != null)
        {
            Debug.Log("PlayerStats: successfully loaded player stats using load_R00");
        }
        else
        {
            Debug.Log("PlayerStats: something went wrong using load_R00");
        }
    }

    private static void load_R01()
    {
        string path = ccProfile.GetPath(0, ccPathType.PlayerStats);
        _instance = ccFile.LoadBson<ccPlayerStats>(path);
        if (_instance != null)
        {
            Debug.Log("PlayerStats: successfully loaded player stats using load_R01");
        }
        else
        {
            Debug.Log("PlayerStats: something went wrong using load_R01");
        }
    }
        
    public static ParseObject GetParseObject(ParseObject data)
    {
        if (data == null)
        {
            // A new row is created only when none is passed in.
            data = new ParseObject("PlayerStats");
        }
            
        int country = (int)ccProfile.Current.Country;
        int coins = ccProfile.Current.Coins;
        long coinsEarned = ccProfile.Current.CoinsEarned;
        string teamName = ccCountryInfo.GetName(country);
        string nickname = ccProfile.Nickname;

        // PlayerID is the field ccParseManager queries to find this row again.
        data["PlayerID"] = ccProfile.Current.PlayerId;
        data["Nickname"] = nickname;
        data["Team"] = teamName;
        data["TeamIdx"] = country;

        data["Coins"] = coins;
        data["CoinsEarned"] = coinsEarned;

        // Reading Instance may trigger Load here if the stats were not yet loaded.
        data["Season"] = Instance.SeasonNumber;
        data["Division"] = Instance.DivisionNumber;

        data["NumMatches"] = Instance.NumMatchesPlayed;
        data["NumSeasons"] = Instance.NumSeasonsPlayed;

        data["NumLeagueWins_Div1"] = Instance.NumLeagueWins_Div1;
        data["NumLeagueWins_Div2"] = Instance.NumLeagueWins_Div2;
        data["NumLeagueWins_Div3"] = Instance.NumLeagueWins_Div3;

        data["NumMatchWins_Div1"] = Instance.NumMatchWins_Div1;
        data["NumMatchWins_Div2"] = Instance.NumMatchWins_Div2;
        data["NumMatchWins_Div3"] = Instance.NumMatchWins_Div3;

        data["NumGoals_Div1"] = Instance.NumGoals_Div1;
        data["NumGoals_Div2"] = Instance.NumGoals_Div2;
        data["NumGoals_Div3"] = Instance.NumGoals_Div3;

        data["MostGoals_Div1"] = Instance.MostGoals_Div1;
        data["MostGoals_Div2"] = Instance.MostGoals_Div2;
        data["MostGoals_Div3"] = Instance.MostGoals_Div3;

        data["Platform"] = Application.platform.ToString();
        data["Version"] = Garvitro.Instance.Version.ToString();

        return data;
    }
}
