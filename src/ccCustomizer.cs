/*
 * Stores customization state in PlayerPrefs and holds the colour and price tables for balls,
 * fields and stadiums. An unlock is recorded as the presence of a key built from a prefix and a
 * type name, such as customizer:unlocked:stadium, or customizer:unlocked:ballcolor:3 for ball 3. A
 * selection stores an int under customizer:selected: plus the name. Field, stadium and team kit
 * have fixed costs here, while balls carry their own Cost in BALL_DATA and use the separate ball
 * functions; the general unlock functions log an error for Ball. Every write calls
 * PlayerPrefs.Save at once.
 */
using UnityEngine;

/// <summary>
/// Customizer.
/// </summary>
public static class ccCustomizer {
    /// <summary>
    /// Indexed by ball type; each entry pairs a base and an overlay colour with a coin cost, and
    /// the first entry sets no Cost.
    /// </summary>
    public static ccCustomBallData[] BALL_DATA = new ccCustomBallData[] {
        new ccCustomBallData () { Name = "standard ball", BaseColor = new Color32 (255, 255, 255, 255), OverlayColor = new Color32 (0, 0, 0, 255) },
        new ccCustomBallData () { Name = "green ball", BaseColor = new Color32 (40, 255, 0, 255), OverlayColor = new Color32 (255, 255, 255, 255), Cost = 5000},
        new ccCustomBallData () { Name = "yellow ball", BaseColor = new Color32 (253, 253, 0, 255), OverlayColor = new Color32 (255, 255, 255, 255), Cost = 5000},
        new ccCustomBallData () { Name = "blue ball", BaseColor = new Color32 (19, 0, 255, 255), OverlayColor = new Color32 (217, 217, 217, 255), Cost = 5000},
        new ccCustomBallData () { Name = "purple ball", BaseColor = new Color32 (230, 0, 255, 255), OverlayColor = new Color32 (255, 255, 255, 255), Cost = 15000},
        new ccCustomBallData () { Name = "goose ball", BaseColor = new Color32 (253, 0, 0, 255), OverlayColor = new Color32 (19, 0, 254, 255), Cost = 25000},
        new ccCustomBallData () { Name = "holly ball", BaseColor = new Color32 (40, 254, 0, 255), OverlayColor = new Color32 (252, 0, 0, 255), Cost = 25000},
        new ccCustomBallData () { Name = "funky ball", BaseColor = new Color32 (254, 254, 0, 255), OverlayColor = new Color32 (255, 5, 147, 255), Cost = 50000},
        new ccCustomBallData () { Name = "bumble ball", BaseColor = new Color32 (19, 253, 254, 255), OverlayColor = new Color32 (253, 253, 0, 255), Cost = 50000},
        new ccCustomBallData () { Name = "hubba ball", BaseColor = new Color32 (249, 0, 253, 255), OverlayColor = new Color32 (19, 0, 253, 255), Cost = 50000},
        new ccCustomBallData () { Name = "silver ball", BaseColor = new Color32 (221, 221, 221, 255), OverlayColor = new Color32 (176, 176, 176, 255), Cost = 150000},
        new ccCustomBallData () { Name = "ruby ball", BaseColor = new Color32 (253, 172, 0, 255), OverlayColor = new Color32 (248, 0, 252, 255), Cost = 250000},
        new ccCustomBallData () { Name = "ironman ball", BaseColor = new Color32 (253, 11, 0, 255), OverlayColor = new Color32 (253, 253, 0, 255), Cost = 500000},
        new ccCustomBallData () { Name = "bizarro ball", BaseColor = new Color32 (59, 59, 59, 255), OverlayColor = new Color32 (255, 255, 255, 255), Cost = 750000},
        new ccCustomBallData () { Name = "golden ball", BaseColor = new Color32 (254, 173, 0, 255), OverlayColor = new Color32 (254, 231, 50, 255), Cost = 1000000},
    };

    /// <summary>
    /// Indexed by the saved field selection, as ccField does, with index 0 used when nothing is
    /// saved.
    /// </summary>
    public static Color32[] FIELD_COLORS = new Color32[] {
		new Color32 (0, 190, 0, 255),
		new Color32 (254, 0, 225, 255),
		new Color32 (37, 19, 254, 255),
		new Color32 (19, 244, 254, 255),
		new Color32 (78, 53, 0, 255),
		new Color32 (255, 0, 0, 255),
		new Color32 (100, 0, 0, 255),
		new Color32 (255, 255, 0, 255),
		new Color32 (255, 120, 0, 255),
		new Color32 (175, 0, 255, 255)
	};

    public static Color32[] STADIUM_COLORS = new Color32[] {
		new Color32 (255, 255, 255, 255),
		new Color32 (254, 0, 225, 255),
		new Color32 (37, 19, 254, 255),
		new Color32 (0, 255, 0, 255),
		new Color32 (255, 0, 0, 255),
		new Color32 (156, 156, 156, 255),
		new Color32 (100, 0, 0, 255),
		new Color32 (255, 255, 0, 255),
		new Color32 (255, 120, 0, 255),
		new Color32 (175, 0, 255, 255)
	};

    private const string NAME_BALLCOLOR = "ballcolor";
    private const string NAME_FIELD = "field";
    private const string NAME_STADIUM = "stadium";
    private const string NAME_TEAMKIT = "teamkit";

    /// <summary>
    /// Both prefixes are 20 characters long, which lets Select compare against
    /// UNLOCKED_PREFIX.Length to tell whether a type name was appended.
    /// </summary>
    private const string UNLOCKED_PREFIX = "customizer:unlocked:";
    private const string SELECTED_PREFIX = "customizer:selected:";

    /// <summary>
    /// Coin prices returned by GetCost; the stadium widget shows 250000 as its cost.
    /// </summary>
    private const int COST_FIELD = 100000;
    private const int COST_STADIUM = 250000;
    private const int COST_TEAMKIT = 150000;

    /// <summary>
    /// Ball types return false here; IsCustomBallUnlocked takes a ball index instead.
    /// </summary>
    public static bool IsUnlocked(ccCustomizationType type) {
        if (type == ccCustomizationType.Ball) {
            Debug.LogError("Customizer: this function isn't meant for balls!");
            return false;
        }

        string key = UNLOCKED_PREFIX;

        switch (type) {
            case ccCustomizationType.Field: key += NAME_FIELD; break;
            case ccCustomizationType.Stadium: key += NAME_STADIUM; break;
            case ccCustomizationType.TeamKit: key += NAME_TEAMKIT; break;
            case ccCustomizationType.Ball: return false;
        }

        // Only the key's existence counts; the stored value is never read.
        return PlayerPrefs.HasKey(key);
    }

    public static bool IsCustomBallUnlocked(int ballType) {
        string key = UNLOCKED_PREFIX + NAME_BALLCOLOR + ":" + ballType;

        return PlayerPrefs.HasKey(key);
    }

    public static void Unlock(ccCustomizationType type) {
        if (type == ccCustomizationType.Ball) {
            Debug.LogError("Customizer: this function isn't meant for balls!");
        }

        string key = UNLOCKED_PREFIX;

        switch (type) {
            case ccCustomizationType.Field: key += NAME_FIELD; break;
            case ccCustomizationType.Stadium: key += NAME_STADIUM; break;
            case ccCustomizationType.TeamKit: key += NAME_TEAMKIT; break;
        }

        // The key is longer than the prefix only when a known type name was appended, so Ball and
        // any unlisted value write nothing.
        if (key.Length != UNLOCKED_PREFIX.Length) {
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }
    }

    public static void UnlockCustomBall(int ballType) {
        // Each ball index has its own unlock key, so balls are unlocked one at a time.
        string key = UNLOCKED_PREFIX + NAME_BALLCOLOR + ":" + ballType;

        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }

    public static int GetSelected(ccCustomizationType type) {
        string key = SELECTED_PREFIX;

        switch (type) {
            case ccCustomizationType.Ball: key += NAME_BALLCOLOR; break;
            case ccCustomizationType.Field: key += NAME_FIELD; break;
            case ccCustomizationType.Stadium: key += NAME_STADIUM; break;
            case ccCustomizationType.TeamKit: key += NAME_TEAMKIT; break;
        }

        // -1 signals that no selection has been saved; callers such as ccField map it to a
        // default.
        if (PlayerPrefs.HasKey(key)) {
            return PlayerPrefs.GetInt(key);
        } else {
            return -1;
        }
    }

    public static void Select(ccCustomizationType type, int index) {
        string key = SELECTED_PREFIX;

        switch (type) {
            case ccCustomizationType.Ball: key += NAME_BALLCOLOR; break;
            case ccCustomizationType.Field: key += NAME_FIELD; break;
            case ccCustomizationType.Stadium: key += NAME_STADIUM; break;
            case ccCustomizationType.TeamKit: key += NAME_TEAMKIT; break;
        }

        // A type with no name in the switch leaves the key at 20 characters, and nothing is
        // stored.
        if (key.Length != UNLOCKED_PREFIX.Length) {
            PlayerPrefs.SetInt(key, index);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Ball logs an error and then, like any type not in the switch, falls through to -1.
    /// </summary>
    public static int GetCost(ccCustomizationType type) {
        if (type == ccCustomizationType.Ball) {
            Debug.LogError("Customizer: this function isn't meant for balls!");
        }

        switch (type) {
            case ccCustomizationType.Field: return COST_FIELD;
            case ccCustomizationType.Stadium: return COST_STADIUM;
            case ccCustomizationType.TeamKit: return COST_TEAMKIT;
        }
	
	    return -1;
    }
}
