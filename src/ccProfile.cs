/*
 * Keeps one player profile in memory as a lazily loaded singleton and stores it in two places. The
 * profile object (team, season, division, squad, coins, inventory) goes to a per-team file under
 * the persistent data path, while small settings, flags and caches go straight to PlayerPrefs.
 * Create builds a fresh profile with its squad and the matching season, arcade and player-stats
 * data. Load picks a BSON or JSON reader by the recorded save version, then replays any cached
 * season match result. Reset stashes coins and inventory in PlayerPrefs caches before clearing
 * keys, and the constructor consumes those caches, so they carry into the next profile.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ccProfile
{
	/// <summary>
	/// Size of the squad built by CreateSquad; Triclops indices run from 0 to NUM_TRICLOPS - 1.
	/// </summary>
	public const int NUM_TRICLOPS = 3;
	/// <summary>
	/// Starting balance the constructor uses when no positive coin cache is stored.
	/// </summary>
	private const int INITIAL_COINS = 100;

	/// <summary>
	/// PlayerPrefs keys. PROFILE_KEY doubles as the existence marker checked by IsExisting and
	/// holds the team index that Load() reads back.
	/// </summary>
	private const string PROFILE_KEY = "profile:team_index";
	private const string NICKNAME_KEY = "profile:nickname";
	private const string TRICLOPS_KEY = "profile:triclops_index";
	private const string RESULTCACHE_KEY = "profile:match_result_cache";
	private const string COINSCACHE_KEY = "profile:coins_cache";
	private const string INVENTORYCACHE_KEY = "profile:inventory_cache";
	private const string TRAINING_KEY = "profile:basic_training_complete";
	private const string PLAYERID_KEY = "profile:player_id";
	private const string UPDATECACHE_KEY = "profile:update_cache";
	private const string HIGHESTDIVISION_KEY = "profile:highest_div";
	private const string SAVEVERSION_KEY = "profile:savegame_version";
	private const string LANGUAGE_KEY = "profile:language";
	/// <summary>
	/// File suffixes that GetPath appends to the team's country name; the arcade, player stats and
	/// IAP files use fixed names instead.
	/// </summary>
	private const string PROFILE_FILE_SUFFIX = ".tsprf";
	private const string SEASON_FILE_SUFFIX = ".tsssn";
	private const string SEASON_RECORDS_FILE_SUFFIX = ".tsssr";
	private const string SQUAD_FILE_SUFFIX = ".tssqd";
	private const string INVENTORY_FILE_SUFFIX = ".tsinv";
	private const string ARCADE_FILE_SUFFIX = ".tsarc";
	private const string PLAYER_STATS_FILE_SUFFIX = ".tssts";
	private const string IAP_FILE = "ipr.tsd";

	/// <summary>
	/// Backing field for Current, set by Create and by the loaders and read directly by the static
	/// Save and Reset.
	/// </summary>
	private static ccProfile _instance;

	#region constructor

	/// <summary>
	/// Runs for every new instance, including the one Create makes; it applies whatever Reset
	/// cached, then clears each cache so it is used only once.
	/// </summary>
	public ccProfile()
	{
		// A cached balance only wins when it is positive: after a Reset with 250 coins the new
		// profile starts at 250, but a reset at 0 coins gives the default 100.
		if (CoinsCache > 0)
		{
			Coins = CoinsCache;
			CoinsCache = 0;
		}
		else
		{
			Coins = INITIAL_COINS;
		}

		// The inventory cache is the JSON list that Reset serialized; an empty or missing key
		// yields an empty list.
		if (!String.IsNullOrEmpty(InventoryCache))
		{
			Inventory = JsonConvert.DeserializeObject<List<ccInventoryItemData>>(InventoryCache);
            InventoryCache = String.Empty;
		}
		else
		{
			Inventory = new List<ccInventoryItemData>();
		}
	}

	#endregion constructor

	#region properties

    public static ccProfile Current
    {
        get
        {
            // Lazy load through the team index stored in PlayerPrefs; when no profile exists or
            // loading fails, Load leaves the field null and Current returns null.
            if (_instance == null) Load();
            return _instance;
        }
    }

    public string PlayerId
    {
        get; set;
    }

    public int TeamIndex
    {
        get; set;
    }

    /// <summary>
    /// Left out of serialization because it is derived from TeamIndex by a plain enum cast.
    /// </summary>
    [JsonIgnore]
    public ccCountries Country
    {
        get { return (ccCountries)TeamIndex; }
    }

    public int SeasonNumber
    {
        get; set;
    }

    public int DivisionNumber
    {
        get; set;
    }

    /// <summary>
    /// If sprite animator doesn't restart in between match plays, this field can also serve as a way to inform what triclops index the player's using in the match
    /// </summary>
    public static int SelectedTriclopsIndex
    {
        // A missing key reads as 0, the first squad member; Create also writes 0 explicitly.
        get { return PlayerPrefs.GetInt(TRICLOPS_KEY); }
        set
        {
            PlayerPrefs.SetInt(TRICLOPS_KEY, value);
            PlayerPrefs.Save();
        }
    }

	[JsonIgnore]
	public static bool IsLanguageSet
	{
		// The language counts as chosen as soon as the key exists, even when its stored value is
		// 0.
		get { return PlayerPrefs.HasKey(LANGUAGE_KEY); }
	}

	public static int Language
	{
		get
		{ 
			if(IsLanguageSet)
			{
				return PlayerPrefs.GetInt(LANGUAGE_KEY);
			}
			else
			{
				return 0;
			}
		}
		set
		{ 
			PlayerPrefs.SetInt(LANGUAGE_KEY, value); 
			PlayerPrefs.Save();
		}
	}

    public static string SaveVersion
    {
        get
        {
            // A missing version is reported as "0.0.0", which is below Load's 0.6.0 threshold and
            // so selects the older JSON reader.
            if (PlayerPrefs.HasKey(SAVEVERSION_KEY))
                return PlayerPrefs.GetString(SAVEVERSION_KEY);
            return "0.0.0";
        }
        set
        {
            PlayerPrefs.SetString(SAVEVERSION_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static string UpdateCache
    {
        get { return PlayerPrefs.GetString(UPDATECACHE_KEY); }
        set
        {
            PlayerPrefs.SetString(UPDATECACHE_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinsCache
    {
        get { return PlayerPrefs.GetInt(COINSCACHE_KEY); }
        set
        {
            PlayerPrefs.SetInt(COINSCACHE_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static string InventoryCache
    {
        get { return PlayerPrefs.GetString(INVENTORYCACHE_KEY); }
        set
        {
            PlayerPrefs.SetString(INVENTORYCACHE_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static string MatchResultCache
    {
        get { return PlayerPrefs.GetString(RESULTCACHE_KEY); }
        set
        {
            PlayerPrefs.SetString(RESULTCACHE_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static string Nickname
    {
        get { return PlayerPrefs.GetString(NICKNAME_KEY); }
        set
        {
            PlayerPrefs.SetString(NICKNAME_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static int HighestDivisionReached
    {
        get { return PlayerPrefs.GetInt(HIGHESTDIVISION_KEY); }
        set
        {
            PlayerPrefs.SetInt(HIGHESTDIVISION_KEY, value);
            PlayerPrefs.Save();
        }
    }

    public static bool IsBasicTrainingComplete
    {
        // Completion is tracked by the key's presence alone, not by its stored value; Reset
        // deletes the key.
        get { return PlayerPrefs.HasKey(TRAINING_KEY); }
        set
        {
            PlayerPrefs.SetInt(TRAINING_KEY, 1);
            PlayerPrefs.Save();
        }
    }

    public ccTriclopsData[] Triclops
    {
        get; set;
    }

    public int Coins
    {
        get; set;
    }

    public long CoinsEarned
    {
        get; set;
    }

    public long CoinsPurchased
    {
        get; set;
    }

    /// <summary>
    /// Listeners receive the new total after each AddCoins and each successful SpendCoins; it is
    /// not serialized.
    /// </summary>
    [JsonIgnore]
    public System.Action<int> CoinsChanged;

    public List<ccInventoryItemData> Inventory
    {
        get; set;
    }

    [JsonIgnore]
    public ccTriclopsData SelectedTriclops
    {
        // Indexes the squad with the index stored in PlayerPrefs, so that index must stay within 0
        // to NUM_TRICLOPS - 1 and Triclops must already be built or loaded.
        get { return Triclops[SelectedTriclopsIndex]; }
    }

    public static bool IsMatchResultCached
    {
        get { return PlayerPrefs.HasKey(RESULTCACHE_KEY); }
    }

    public static bool IsExisting
    {
        get { return PlayerPrefs.HasKey(PROFILE_KEY); }
    }

    public static bool HasPlayerId
    {
        get { return !String.IsNullOrEmpty(_instance.PlayerId); }
    }

    #endregion properties

    #region methods

    /// <summary>
    /// Coin increases from the purchase and earning paths pass through here, so CoinsChanged fires
    /// once per change with the updated balance.
    /// </summary>
    public void AddCoins(int amount)
    {
        Coins += amount;
        CoinsChanged.Raise(Coins);
    }

    /// <summary>
    /// Tallies purchased coins apart from the balance; the balance rises through AddCoins first, so
    /// listeners see the new total before CoinsPurchased changes.
    /// </summary>
    public void AddCoinsPurchased(int amount)
    {
        AddCoins(amount);
        CoinsPurchased += amount;
    }

    /// <summary>
    /// Same as AddCoinsPurchased, but tallies coins won in play under CoinsEarned.
    /// </summary>
    public void AddCoinsEarned(int amount)
    {
        AddCoins(amount);
        CoinsEarned += amount;
    }

    public void SpendCoins(int amount)
    {
        // A spend larger than the balance is refused whole, with no partial deduction: with 30
        // coins, SpendCoins(50) leaves 30 and raises no event.
        if (Coins < amount)
        {
            Debug.Log("Profile: insufficient coins to spend!");
            return;
        }

        Coins -= amount;
        CoinsChanged.Raise(Coins);
    }

    public void AddItem(ccInventoryItemType itemType, int qty)
    {
        // Reuses the existing entry for the type so that each type appears once; a missing one is
        // obtained from ccInventory.GetItem, added to the list, and then increased by qty just
        // like an existing entry.
        var item = GetItem(itemType);
        if (item == null)
        {
            item = ccInventory.GetItem(itemType);
            Inventory.Add(item);
        }
        item.Qty += qty;
    }

    public ccInventoryItemData GetItem(ccInventoryItemType itemType)
    {
        // Linear scan that returns the first entry of the type, or null when the inventory holds
        // none.
        foreach (var item in Inventory)
        {
            if (item.Type == itemType) return item;
        }
        return null;
    }

    public void UseItem(ccInventoryItemType itemType, int qty)
    {
        var item = GetItem(itemType);
        if (item != null)
        {
            // Using more than is held does nothing: with Qty 2, UseItem(type, 3) leaves 2, and no
            // return value reports it.
            if (item.Qty < qty) return;
            item.Qty -= qty;
        }
        else Debug.Log("Profile: referenced item is null. Item is " + itemType);
    }

    public void CreateSquad(int teamIndex)
    {
        TeamIndex = teamIndex;

        // Every squad member takes the region of the chosen country, which is derived from the
        // TeamIndex set just above.
        var region = ccCountryInfo.GetRegion(Country);
        Triclops = new ccTriclopsData[NUM_TRICLOPS];
        Triclops[0] = new ccTriclopsData(ccTriclopsStatType.Speed, region);
        Triclops[1] = new ccTriclopsData(ccTriclopsStatType.Power, region);
        Triclops[2] = new ccTriclopsData(ccTriclopsStatType.Strenght, region);

        // IDs match array positions, which Load relies on when it indexes Triclops with a cached
        // result's PlayerTriclopsID.
        for (int i = 0; i < NUM_TRICLOPS; i++)
            Triclops[i].ID = i;
    }

    /// <summary>
    /// Season data for SeasonNumber + 1 is created and saved before the profile's number is bumped
    /// and saved; the highest-division record is updated last and uses the current DivisionNumber.
    /// </summary>
    public void CreateNewSeason()
    {
        // increment the profiles season number
        var newNum = SeasonNumber + 1;

        // create a new season in memory
        ccSeason.Create(newNum, DivisionNumber);

        // save the data
        ccSeason.Save();

        // change the profile season number
        Current.SeasonNumber = newNum;

        // save the profile
        Save();

        if (DivisionNumber > HighestDivisionReached)
            HighestDivisionReached = DivisionNumber;
    }

    /// <summary>
    /// Promotion is clamped to MIN_DIVISION..NUM_DIVISIONS, so at the top division the value stays
    /// put; the profile is not saved here.
    /// </summary>
    public void MoveToUpperDivision()
    {
        DivisionNumber++;
        DivisionNumber = Mathf.Clamp(DivisionNumber, ccSeason.MIN_DIVISION, ccSeason.NUM_DIVISIONS);
    }

    /// <summary>
    /// Uses the same clamp as MoveToUpperDivision, so relegation from the lowest division changes
    /// nothing.
    /// </summary>
    public void MoveToLowerDivision()
    {
        DivisionNumber--;
        DivisionNumber = Mathf.Clamp(DivisionNumber, ccSeason.MIN_DIVISION, ccSeason.NUM_DIVISIONS);
    }

    public static void Create(int teamIndex, bool isAllowedToOverwrite)
    {
        // Without permission to overwrite, an existing profile blocks creation and nothing is
        // written.
        if (IsExisting && !isAllowedToOverwrite)
        {
            Debug.LogError("Profile: attempting to create new profile over an existing one");
            return;
        }

        var season = 1;
        var div = 1;

        // The constructor picks up any coin and inventory cache left by Reset before the squad is
        // built.
        _instance = new ccProfile();
		_instance.SeasonNumber = season;
		_instance.DivisionNumber = div;
		_instance.CreateSquad(teamIndex);
        // The profile file is written before PROFILE_KEY is set, so IsExisting only turns true
        // after the save has been attempted.
        Save();

        // Records the team for Load() and sets the selected squad member back to the first one.
        PlayerPrefs.SetInt(PROFILE_KEY, teamIndex);
        PlayerPrefs.SetInt(TRICLOPS_KEY, 0);
        PlayerPrefs.Save();

        Debug.Log("Profile: successfully created a new profile for team: " + (ccCountries)teamIndex);

        // create the season and save
        ccSeason.Create(season, div);
        ccSeason.Save();

        // create the arcade records and save them
        ccArcadeRecords.Create();
        ccArcadeRecords.Save();

        // create player stats object and save
        ccPlayerStats.Create();
        ccPlayerStats.Save(true);
    }

    /// <summary>
    /// Any failure while writing is logged and swallowed; SaveVersion is stamped only after the
    /// BSON write succeeds, and that stamp is what steers Load to load_R01 next time.
    /// </summary>
    public static void Save()
    {
        try
        {
            save_R01();
            SaveVersion = Garvitro.Instance.Version.ToString();
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    static void save_R00()
    {
        var path = GetPath(_instance.TeamIndex, ccPathType.Profile);
        var json = JsonConvert.SerializeObject(_instance);

        ccFile.Save(json, path);
        Debug.Log("Profile: successfully saved profile for "
          + _instance.Country
          + ", using save_R00");
    }

    static void save_R01()
    {
        var path = GetPath(_instance.TeamIndex, ccPathType.Profile);
        // Writes BSON through ccFile, the format that load_R01 reads back.
        ccFile.SaveBson(_instance, path);
        Debug.Log("Profile: successfully saved profile for "
          + _instance.Country
          + ", using save_R01");
    }

    /// <summary>
    /// Reads the team index stored by Create and loads that team's file; without PROFILE_KEY it
    /// logs and leaves the profile unset.
    /// </summary>
    public static void Load()
    {
        if (!IsExisting)
        {
            Debug.LogError("Profile: can't find a profile to auto load...");
            return;
        }

        var teamIndex = PlayerPrefs.GetInt(PROFILE_KEY);
        Load(teamIndex);
    }

    public static void Load(int teamIndex)
    {
        try
        {
            // Parsing uses System.Version, so a malformed stored string throws and is caught
            // below.
            var savedVersion = new Version(SaveVersion);
            var barrier = new Version("0.6.0");

            // Saves stamped 0.6.0 or later are BSON, and anything older is read as JSON, including
            // an unset version reported as 0.0.0: "0.5.9" goes to load_R00 and "0.6.0" goes to
            // load_R01.
            if (savedVersion >= barrier)
                load_R01(teamIndex);
            else
                load_R00(teamIndex);
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
        }

        // A load that threw or found no file leaves no profile, and Current stays null.
        if (_instance == null)
            return;

        if (IsMatchResultCached)
        {
            var json = MatchResultCache;
            var res = ccMatchResult.FromData(json);

            // if the match was a season match, finalize result processing
            // this is good for when the player quits playing the game
            // while a season game is in progress. upon re-open of game,
            // this will kick-in and write the result.
            if (res.MatchType == ccMatchType.Season)
            {
                // PlayerTriclopsID is used directly as an array index, relying on IDs equal to
                // positions as set in CreateSquad.
                var triclops = _instance.Triclops[res.PlayerTriclopsID];
                ccSeason.Instance.FinalizeResult(res, triclops);
            }
        }

        // A profile saved without an inventory gets an empty list, written back at once so the
        // next load finds one.
        if (_instance.Inventory == null)
        {
            _instance.Inventory = new List<ccInventoryItemData>();
            Save();
        }
    }

    static void load_R00(int teamIndex)
    {
        var path = GetPath(teamIndex, ccPathType.Profile);
        var json = ccFile.Load(path);
        // JSON format, used for saves older than the 0.6.0 threshold.
        _instance = JsonConvert.DeserializeObject<ccProfile>(json);

        Debug.Log("Profile: successfully loaded profile for: " + (ccCountries)teamIndex + ", using load_R00");
    }

    static void load_R01(int teamIndex)
    {
        var path = GetPath(teamIndex, ccPathType.Profile);
        // BSON counterpart of save_R01, read from the same team-based path.
        _instance = ccFile.LoadBson<ccProfile>(path);

        Debug.Log("Profile: successfully loaded profile for: " + (ccCountries)teamIndex + ", using load_R01");
    }

    /// <summary>
    /// Coins and inventory are stashed in their caches first, so the constructor of the next
    /// created profile restores them; the two caches and the language, selected squad index and
    /// update cache keys all survive the reset.
    /// </summary>
    public static void Reset()
    {
        // cache our coins and inventory
        CoinsCache = _instance.Coins;
        InventoryCache = JsonConvert.SerializeObject(_instance.Inventory);

        // delete other data
        ccSeason.ClearKeys();
        ccPlayerStats.ClearKeys();
        ccSeasonRecordsHelper.ClearKeys();
        ccArcadeRecords.ClearKeys();
        ccAchievements.ClearKeys();

        // clear primary keys
        PlayerPrefs.DeleteKey(PROFILE_KEY);
        // With PROFILE_KEY gone IsExisting is false; only PlayerPrefs keys are cleared, and the
        // profile file stays where GetPath points.
        PlayerPrefs.DeleteKey(PLAYERID_KEY);
        PlayerPrefs.DeleteKey(NICKNAME_KEY);
        PlayerPrefs.DeleteKey(TRAINING_KEY);
        PlayerPrefs.DeleteKey(RESULTCACHE_KEY);
        PlayerPrefs.DeleteKey(HIGHESTDIVISION_KEY);
        // With this key cleared, SaveVersion reads as 0.0.0 until the next Save.
        PlayerPrefs.DeleteKey(SAVEVERSION_KEY);

        PlayerPrefs.Save();

        Debug.Log("Profile: everything has been reset!");
    }

    public static string GetPath(ccCountries team, ccPathType type)
    {
        return GetPath((int)team, type);
    }

    public static string GetPath(int teamIndex, ccPathType type)
    {
        // Team-specific files are named after the country name for the index plus a type suffix.
        var path = ccCountryInfo.GetName(teamIndex);

        switch (type)
        {
            case ccPathType.Profile:
                path += PROFILE_FILE_SUFFIX;
                break;
            case ccPathType.Season:
                path += SEASON_FILE_SUFFIX;
                break;
            case ccPathType.SeasonRecords:
                path += SEASON_RECORDS_FILE_SUFFIX;
                break;
            case ccPathType.Squad:
                path += SQUAD_FILE_SUFFIX;
                break;
            case ccPathType.Inventory:
                path += INVENTORY_FILE_SUFFIX;
                break;
            case ccPathType.Arcade:
                // The arcade, player stats and IAP receipt cases replace the name outright, so a
                // single copy is shared by all teams.
                path = "arcade" + ARCADE_FILE_SUFFIX;
                break;
            case ccPathType.PlayerStats:
                path = "player" + PLAYER_STATS_FILE_SUFFIX;
                break;
            case ccPathType.IapReceipts:
                path = IAP_FILE;
                break;
        }


        // Every path is rooted in Application.persistentDataPath; a type with no case keeps the
        // bare country name.
        return Path.Combine(Application.persistentDataPath, path);
    }

    public static void ClearMatchResultCache()
    {
        // Removing the key also makes IsMatchResultCached false, so Load stops replaying the
        // result.
        PlayerPrefs.DeleteKey(RESULTCACHE_KEY);
        PlayerPrefs.Save();
    }

    #endregion methods
}
