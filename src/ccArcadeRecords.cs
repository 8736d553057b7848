/*
 * Keeps the current profile's arcade records as a lazily loaded singleton. Records are keyed by
 * player team and indexed by opponent team. Load picks a JSON or BSON reader by comparing the
 * version stamped in PlayerPrefs with 0.6.0. Save always writes BSON and then stamps the current
 * game version, so later loads use BSON. SetResult files a finished match under its matchup,
 * saves, and bumps the matches-played count in player stats.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class ccArcadeRecords
{
    const string            SAVEVERSION_KEY = "arcade_records_helper:savegame_version";
    private static ccArcadeRecords _instance = null;

    public ccArcadeRecords()
    {
        Stats   = new Dictionary<int, ccArcadeStats[]>();
    }

    #region Properties

    [JsonIgnore]
    public static ccArcadeRecords   Instance
    {
        // Instance calls Load, not Create. With no current profile, or when reading fails, it
        // returns null.
        get
        {
            if (_instance == null)
                Load();
            return _instance;
        }
    }

    public static string            SaveVersion
    {
        get
        {
            // A missing key yields "0.0.0", which compares below 0.6.0, so older saves are read as
            // JSON.
            return (PlayerPrefs.HasKey(SAVEVERSION_KEY)) ? PlayerPrefs.GetString(SAVEVERSION_KEY) : "0.0.0";
        }
        set
        {
            PlayerPrefs.SetString(SAVEVERSION_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static void              ClearKeys()
    {
        PlayerPrefs.DeleteKey(SAVEVERSION_KEY);
    }

    //Determines how many times you have played against (opponentTeamIndex) using team (playerTeamIndex)
    public Dictionary<int, ccArcadeStats[]>
                                    Stats                   { get; set; }

    #endregion

    /// <summary>
    /// Replaces any loaded records with an empty set in memory. Nothing is written until Save.
    /// </summary>
    public static void              Create()
    {
        _instance   = new ccArcadeRecords();
        Debug.Log("ArcadeRecords: successfully created arcade records");
    }
    
    public static void              Save()
    {
        //Added in v0.6.0: records are saved as bson
        if (ccProfile.Current == null)
        {
            Debug.LogError("ArcadeRecords: trying to save when instance = null");
            return;
        }

        save_R01();

        // The version is stamped after the file is written, so the stamp describes the format
        // actually on disk.
        SaveVersion = Garvitro.Instance.Version.ToString();
    }

    private static void         save_R00()
    {
        string json     = JsonConvert.SerializeObject(_instance);
        string path     = ccProfile.GetPath(0, ccPathType.Arcade);
        ccFile.Save(json, path);
        Debug.Log("ArcadeRecords: save successful, using save_R00");
    }

    private static void         save_R01()
    {
        string path     = ccProfile.GetPath(0, ccPathType.Arcade);
        ccFile.SaveBson(_instance, path);
        Debug.Log("ArcadeRecords: save successful, using save_R01");
    }
    
    public static void          Load()
    {
        if (ccProfile.Current == null)
        {
            Debug.LogError("ArcadeRecords: cannot load records when profile doesn't exits");
            return;
        }

        // Example: "0.5.2" is below 0.6.0 and uses load_R00, while "0.6.0" or "1.2.0" use
        // load_R01. System.Version throws on strings it cannot parse.
        var globalVersion       = new Version(SaveVersion);
        var version06x          = new Version("0.6.0");
        if (globalVersion >= version06x)    load_R01();
        else                                load_R00();
    }

    private static void         load_R00()
    {
        string path = ccProfile.GetPath(0, ccPathType.Arcade);
        string json = ccFile.Load(path);
        // A null result leaves _instance null, so Instance keeps retrying Load on later reads.
        _instance   = JsonConvert.DeserializeObject<ccArcadeRecords>(json);
        if (_instance != null)
            Debug.Log("ArcadeRecords: successfully loaded arcade records, using load_R00");
        else Debug.Log("ArcadeRecords: something went wrong using load_R00");
    }

    private static void         load_R01()
    {
        string path = ccProfile.GetPath(0, ccPathType.Arcade);
        _instance    = ccFile.LoadBson<ccArcadeRecords>(path);
        if (_instance != null)
            Debug.Log("ArcadeRecords: successfully loaded arcade records, using load_R01");
        else Debug.Log("ArcadeRecords: something went wrong using load_R01");
    }

    //--------------------------------------
    // Instance methods
    //======================================

    public void SetResult(ccMatchResult result)
    {
        int playerTeamIndex         = result.PlayerTeamIndex;
        int opponentTeamIndex       = result.CpuTeamIndex;

        ccArcadeStats[] statsArr    = null;
        // The first match with a given player team allocates a full opponent array for that team.
        if (!Stats.ContainsKey(playerTeamIndex))
        {
            statsArr                = createNewStats(playerTeamIndex);
            Stats.Add(playerTeamIndex, statsArr);
        }
        else statsArr = Stats[playerTeamIndex];

        // opponentTeamIndex must lie within 0 to NumCountries-1, or the array access throws.
        ccArcadeStats stats     = statsArr[opponentTeamIndex];
        stats.Add(result);
        // The whole record set is written after every match, before player stats are updated.
        Save();

        // Increment Matches play counter 
        ccPlayerStats.Instance.NumMatchesPlayed++;
        ccPlayerStats.Save(false);
    }

    /// <summary>
    /// One entry is created per country, so an opponent's team index can be used directly as the
    /// array index.
    /// </summary>
    private ccArcadeStats[] createNewStats(int teamIndex)
    {
        int numCountries            = ccCountryInfo.NumCountries;
        ccArcadeStats[] statsArr    = new ccArcadeStats[numCountries];

        for (int i = 0; i < numCountries; i++)
        {
            statsArr[i]             = new ccArcadeStats();
            statsArr[i].PlayerTeamIndex     = teamIndex;
            statsArr[i].OpponentTeamIndex   = i;
        }

        return statsArr;
    }
}
