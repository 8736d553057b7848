/*
 * Models achievements as subclasses of ccAchievement that compare a Target against live
 * ccPlayerStats values, and keeps them in a lazily built singleton registry. The registry builds a
 * fixed list of 25 achievements with sequential IDs. It persists the IDs marked complete as a JSON
 * int list in PlayerPrefs. An achievement counts as complete when its ID is in that saved list or
 * when its stat reaches Target. Display code reads Requirement and Remaining, and Compare orders a
 * list for showing.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using UnityEngine;

public abstract class ccAchievement
{
    /// <summary>
    /// ID is the key stored in the persisted completed list, so it must stay stable for a given
    /// achievement.
    /// </summary>
    public int                  ID;
    public int                  Target;
    /// <summary>
    /// Division 0 means no league. The values 1, 2 and 3 select the Bench, Pro and Masters league
    /// text and, in the per-league subclasses, which stat is read.
    /// </summary>
    public int                  Division;
    public string               SpriteId;
    public string               Title;
    public string               RequirementPrefix;
    public string               RequirementField;
    public string               PluralTerm;
    public ccAchievementType    Type;
    public int                  AchievementLvl;
    public int                  DifficultyRank;

    /// <summary>
    /// The translation is looked up by SpriteId, not by Title.
    /// </summary>
    public string                   LocalizedTitle      { get { return I2.Loc.LocalizationManager.GetTermTranslation(SpriteId); } }
    public string                   LocalizedTerm
    {
        get
        {
            // The term is built from Target, the field and the plural suffix, then upper-cased and
            // used as the translation key.
            string term = ccUtils.GetPlural(Target, RequirementField, PluralTerm);
            return I2.Loc.LocalizationManager.GetTermTranslation(term.ToUpper());
        }
    }
    /// <summary>
    /// The "#,###" format groups thousands, so 12345 remaining reads "12,345". A value of zero
    /// formats as empty text.
    /// </summary>
    public virtual string           Remaining           { get { return GetRemaining().ToString("#,###") + " " + LocalizedTerm; } }
    public virtual string           Requirement
    {
        get
        {
            // Example: with Target 2500 this gives the prefix, then "2,500", the term and a
            // trailing space, ready for an optional league suffix.
            string req  = RequirementPrefix + " " + Target.ToString("#,###") + " " + LocalizedTerm + " ";
            // Division 0, or any value outside 1 to 3, leaves the text as built, ending in a
            // space.
            switch(Division)
            {
                case 0:
                    break;
                case 1:
                    req += ccStrings.IN_THE + " Bench League";
                    break;
                case 2:
                    req += ccStrings.IN_THE + " Pro League";
                    break;
                case 3:
                    req += ccStrings.IN_THE + " Masters League";
                    break;
            }
            return req;
        }
    }

    public abstract int GetRemaining();
    public abstract int GetAmountCompleted();

    /// <summary>
    /// This reads the list through ccAchievements.instance, so the first call anywhere builds the
    /// registry and loads PlayerPrefs.
    /// </summary>
    public virtual bool IsComplete()
    {
        return ccAchievements.GetCompleted().Contains(ID);
    }

    /// <summary>
    /// Orders completed achievements before incomplete ones, then by ascending DifficultyRank, then
    /// AchievementLvl, then Target. Example: two incomplete rank-0 entries with levels 1 and 2
    /// return -1, so level 1 comes first. The signature fits List.Sort(Comparison).
    /// </summary>
    public static int Compare(ccAchievement a, ccAchievement b)
    {
        // Subclass IsComplete also reads player stats, so each comparison evaluates both sides'
        // stats afresh.
        bool comp1  = a.IsComplete();
        bool comp2  = b.IsComplete();
        if (comp1 == comp2)
        {
            if (a.DifficultyRank == b.DifficultyRank)
            {
                if (a.AchievementLvl == b.AchievementLvl)
                {
                    if (a.Target == b.Target) return 0;
                    else return (a.Target < b.Target) ? -1 : 1;
                }
                else return (a.AchievementLvl < b.AchievementLvl) ? -1 : 1;
            }
            else return (a.DifficultyRank < b.DifficultyRank) ? -1 : 1;
        }
        else return (comp1) ? -1 : 1;
    }
}

/// <summary>
/// Tracks total matches played against Target.
/// </summary>
public class ccMatchesPlayedAchievement : ccAchievement
{
    public ccMatchesPlayedAchievement()
    {
        Type = ccAchievementType.Count;
        DifficultyRank = 0;
        RequirementPrefix = ccStrings.PLAY;
        RequirementField = "match";
        PluralTerm = "es";
    }

    /// <summary>
    /// Without player stats, only the persisted list can mark this complete.
    /// </summary>
    public override bool    IsComplete()                { if (base.IsComplete()) return true; if (ccPlayerStats.Instance == null) return false; return ccPlayerStats.Instance.NumMatchesPlayed >= Target; }
    /// <summary>
    /// Example: with Target 50 and 12 played, 38 remain. With 60 played, the -10 is clamped to 0.
    /// </summary>
    public override int     GetRemaining()              { if (ccPlayerStats.Instance == null) return Target; int rem = Target - ccPlayerStats.Instance.NumMatchesPlayed; return Mathf.Clamp(rem, 0, Target); }
    public override int     GetAmountCompleted()        { if (ccPlayerStats.Instance == null) return 0; return ccPlayerStats.Instance.NumMatchesPlayed; }
}

public class ccMatchesWonAchievement : ccAchievement
{
    public ccMatchesWonAchievement()
    {
        Type = ccAchievementType.Count;
        DifficultyRank = 0;
        RequirementPrefix = ccStrings.WIN;
        RequirementField = "match";
        PluralTerm = "es";
    }

    /// <summary>
    /// Sums the wins across the three divisions. It reads ccPlayerStats.Instance without a null
    /// check, and the overrides below call it only after confirming Instance exists.
    /// </summary>
    public int TotalWins
    {
        get
        {
            int wins    = 0;
            wins += ccPlayerStats.Instance.NumMatchWins_Div1;
            wins += ccPlayerStats.Instance.NumMatchWins_Div2;
            wins += ccPlayerStats.Instance.NumMatchWins_Div3;
            return wins;
        }
    }

    public override bool    IsComplete()                { if (base.IsComplete()) return true; if (ccPlayerStats.Instance == null) return false; return TotalWins >= Target; }
    public override int     GetRemaining()              { if (ccPlayerStats.Instance == null) return Target; int rem    = Target - TotalWins; return Mathf.Clamp(rem, 0, Target); }
    public override int     GetAmountCompleted()        { if (ccPlayerStats.Instance == null) return 0; return TotalWins; }
}

/// <summary>
/// Tracks league wins in one Division only. DifficultyRank 3 makes these sort after the rank-0
/// achievements.
/// </summary>
public class ccSeasonsWonAchievement : ccAchievement
{
    public ccSeasonsWonAchievement()
    {
        Type = ccAchievementType.Count;
        DifficultyRank = 3;
        RequirementPrefix = ccStrings.WIN;
        RequirementField = "time";
        PluralTerm = "s";
    }

    /// <summary>
    /// Puts the league name before the count, e.g. the prefix, "Masters League", then " 1 " and the
    /// term. Division 0 leaves the prefix followed directly by the count part.
    /// </summary>
    public override string Requirement
    {
        get
        {
            string req = RequirementPrefix + " ";
            switch (Division)
            {
                case 1:
                    req += "Bench League";
                    break;
                case 2:
                    req += "Pro League";
                    break;
                case 3:
                    req += "Masters League";
                    break;
            }
            req += " " + Target.ToString("#,###") + " " + LocalizedTerm + " ";
            return req;
        }
    }

    public override bool IsComplete()
    {
        if (base.IsComplete())
            return true;

        if (ccPlayerStats.Instance == null)
            return false;

        // Only the chosen division's tally counts. A Division outside 1 to 3 can never complete
        // from stats.
        switch(Division)
        {
            case 1: return ccPlayerStats.Instance.NumLeagueWins_Div1 >= Target;
            case 2: return ccPlayerStats.Instance.NumLeagueWins_Div2 >= Target;
            case 3: return ccPlayerStats.Instance.NumLeagueWins_Div3 >= Target;
            default: return false;
        }
    }

    public override int GetRemaining() 
    {
        if (ccPlayerStats.Instance == null)
            return Target;

        // Starting from Target means a Division outside 1 to 3 reports the whole target as
        // remaining.
        int val = Target;
        switch (Division)
        {
            case 1: val = Target - ccPlayerStats.Instance.NumLeagueWins_Div1; break;
            case 2: val = Target - ccPlayerStats.Instance.NumLeagueWins_Div2; break;
            case 3: val = Target - ccPlayerStats.Instance.NumLeagueWins_Div3; break;
        }

        return Mathf.Clamp(val, 0, Target);
    }

    public override int GetAmountCompleted()
    {
        if (ccPlayerStats.Instance == null)
            return 0;

        switch (Division)
        {
            case 1: return ccPlayerStats.Instance.NumLeagueWins_Div1;
            case 2: return ccPlayerStats.Instance.NumLeagueWins_Div2;
            case 3: return ccPlayerStats.Instance.NumLeagueWins_Div3;
            default: return 0;
        }
    }
}

/// <summary>
/// Tracks goals summed over all divisions against Target.
/// </summary>
public class ccTotalGoalsScoredAchievement : ccAchievement
{
    public ccTotalGoalsScoredAchievement()
    {
        Type = ccAchievementType.Count;
        DifficultyRank = 0;
        RequirementPrefix = ccStrings.SCORE;
        RequirementField = "goal";
        PluralTerm = "s";
    }

    /// <summary>
    /// Reads ccPlayerStats.Instance without a null check, so the overrides below guard it first.
    /// </summary>
    public int TotalGoals
    {
        get
        {
            int goals = 0;
            goals += ccPlayerStats.Instance.NumGoals_Div1;
            goals += ccPlayerStats.Instance.NumGoals_Div2;
            goals += ccPlayerStats.Instance.NumGoals_Div3;
            return goals;
        }
    }

    public override bool    IsComplete()    { if (base.IsComplete()) return true; if (ccPlayerStats.Instance == null) return false; return TotalGoals >= Target; }
    public override int     GetRemaining()  { if (ccPlayerStats.Instance == null) return Target; int rem = Target - TotalGoals; return Mathf.Clamp(rem, 0, Target); }
    public override int     GetAmountCompleted()    { if (ccPlayerStats.Instance == null) return 0; return TotalGoals; }
}

/// <summary>
/// Highscore type: compares the best per-season goal count recorded for one division against
/// Target.
/// </summary>
public class ccMostGoalsScoredAchievement : ccAchievement
{
    public ccMostGoalsScoredAchievement()
    {
        Type = ccAchievementType.Highscore;
        DifficultyRank = 3;
        RequirementPrefix = ccStrings.SCORE;
        RequirementField = "goal";
        PluralTerm = "s";
    }

    /// <summary>
    /// Shows the best value reached rather than what is left. It writes "0" explicitly because
    /// "#,###" renders zero as empty text.
    /// </summary>
    public override string Remaining    { get { int val = GetAmountCompleted(); return ((val == 0) ? "0" : val.ToString("#,###")) + " " + LocalizedTerm; } }
    public override string Requirement
    {
        get
        {
            // The text leaves Division out, e.g. the prefix, "25", the term, then the localized
            // "in a" and "season" words.
            string req  = RequirementPrefix + " " + Target.ToString("#,###") + " " + LocalizedTerm;
            req += " " + ccStrings.IN_A + " " + ccStrings.SEASON;
            return req;
        }
    }

    public override bool IsComplete()
    {
        if (base.IsComplete())
            return true;

        if (ccPlayerStats.Instance == null)
            return false;

        switch(Division)
        {
            case 1: return ccPlayerStats.Instance.MostGoals_Div1 >= Target;
            case 2: return ccPlayerStats.Instance.MostGoals_Div2 >= Target;
            case 3: return ccPlayerStats.Instance.MostGoals_Div3 >= Target;
            default: return false;
        }
    }

    /// <summary>
    /// Example: with Target 35 and a best of 20, 15 remain. A best above the target clamps to 0.
    /// </summary>
    public override int GetRemaining()
    {
        if (ccPlayerStats.Instance == null)
            return Target;

        int val = Target;
        switch (Division)
        {
            case 1: val = Target - ccPlayerStats.Instance.MostGoals_Div1; break;
            case 2: val = Target - ccPlayerStats.Instance.MostGoals_Div2; break;
            case 3: val = Target - ccPlayerStats.Instance.MostGoals_Div3; break;
        }

        return Mathf.Clamp(val, 0, Target);
    }

    public override int GetAmountCompleted()
    {
        if (ccPlayerStats.Instance == null)
            return 0;

        switch (Division)
        {
            case 1: return ccPlayerStats.Instance.MostGoals_Div1;
            case 2: return ccPlayerStats.Instance.MostGoals_Div2;
            case 3: return ccPlayerStats.Instance.MostGoals_Div3;
            default: return 0;
        }
    }
}

/// <summary>
/// Singleton registry holding every defined achievement plus the persisted IDs of completed ones.
/// </summary>
public class ccAchievements
{
    public const string                 KEY_SAVE                = "achievements:completed";
    
    private static ccAchievements       _instance               = null;

    /// <summary>
    /// Stays null until Load assigns it.
    /// </summary>
    public List<int>                    CompletedAchievements;
    /// <summary>
    /// The order of the Add calls in the constructor fixes each achievement's ID.
    /// </summary>
    public List<ccAchievement>          AvailableAchievements   = new List<ccAchievement>();

    private ccAchievements()
    {
        //Fill up available achievements list
        int counter = 0;
        // The counter gives IDs 0 to 24 in list order. Inserting or reordering entries shifts IDs,
        // and the saved completed list would then mark different achievements, so new entries
        // belong at the end.
        AvailableAchievements.Add(new ccMatchesPlayedAchievement                { AchievementLvl = 1, ID = counter++, Title = "newbie",             Target = 10,            SpriteId = "achievement_matches_1" });
        AvailableAchievements.Add(new ccMatchesPlayedAchievement                { AchievementLvl = 2, ID = counter++, Title = "intern",             Target = 50,            SpriteId = "achievement_matches_2" });
        AvailableAchievements.Add(new ccMatchesPlayedAchievement                { AchievementLvl = 3, ID = counter++, Title = "experienced",        Target = 500,           SpriteId = "achievement_matches_3" });
        AvailableAchievements.Add(new ccMatchesPlayedAchievement                { AchievementLvl = 4, ID = counter++, Title = "veteran",            Target = 5000,          SpriteId = "achievement_matches_4" });
        AvailableAchievements.Add(new ccMatchesPlayedAchievement                { AchievementLvl = 5, ID = counter++, Title = "unbelievable",       Target = 25000,         SpriteId = "achievement_matches_5" });
        AvailableAchievements.Add(new ccMatchesWonAchievement                   { AchievementLvl = 1, ID = counter++, Title = "first win",          Target = 1,             SpriteId = "achievement_wins_1" });
        AvailableAchievements.Add(new ccMatchesWonAchievement                   { AchievementLvl = 2, ID = counter++, Title = "lucky 50",           Target = 50,            SpriteId = "achievement_wins_2" });
        AvailableAchievements.Add(new ccMatchesWonAchievement                   { AchievementLvl = 3, ID = counter++, Title = "veteran winner",     Target = 250,           SpriteId = "achievement_wins_3" });
        AvailableAchievements.Add(new ccMatchesWonAchievement                   { AchievementLvl = 4, ID = counter++, Title = "sir win-a-lot",      Target = 2500,          SpriteId = "achievement_wins_4" });
        AvailableAchievements.Add(new ccMatchesWonAchievement                   { AchievementLvl = 5, ID = counter++, Title = "king of wins",       Target = 10000,         SpriteId = "achievement_wins_5" });
        AvailableAchievements.Add(new ccTotalGoalsScoredAchievement             { AchievementLvl = 1, ID = counter++, Title = "solid offense",      Target = 50,            SpriteId = "achievement_goals_1" });
        AvailableAchievements.Add(new ccTotalGoalsScoredAchievement             { AchievementLvl = 2, ID = counter++, Title = "fan favourite",      Target = 500,           SpriteId = "achievement_goals_2" });
        AvailableAchievements.Add(new ccTotalGoalsScoredAchievement             { AchievementLvl = 3, ID = counter++, Title = "super scorer",       Target = 2500,          SpriteId = "achievement_goals_3" });
        AvailableAchievements.Add(new ccTotalGoalsScoredAchievement             { AchievementLvl = 4, ID = counter++, Title = "goal machine",       Target = 25000,         SpriteId = "achievement_goals_4" });
        AvailableAchievements.Add(new ccTotalGoalsScoredAchievement             { AchievementLvl = 5, ID = counter++, Title = "unstoppable",        Target = 100000,        SpriteId = "achievement_goals_5" });
        // Each most-goals entry names its Division, because that subclass reads per-league stats.
        AvailableAchievements.Add(new ccMostGoalsScoredAchievement              { AchievementLvl = 1, ID = counter++, Title = "bench league star",  Target = 25,    Division = 1,   SpriteId = "achievement_mostgoals_1" });
        AvailableAchievements.Add(new ccMostGoalsScoredAchievement              { AchievementLvl = 2, ID = counter++, Title = "pro league star",    Target = 25,    Division = 2,   SpriteId = "achievement_mostgoals_2" });
        AvailableAchievements.Add(new ccMostGoalsScoredAchievement              { AchievementLvl = 3, ID = counter++, Title = "masters league star",Target = 25,    Division = 3,   SpriteId = "achievement_mostgoals_3" });
        AvailableAchievements.Add(new ccMostGoalsScoredAchievement              { AchievementLvl = 4, ID = counter++, Title = "masters league hero",Target = 35,    Division = 3,   SpriteId = "achievement_mostgoals_4" });
        AvailableAchievements.Add(new ccMostGoalsScoredAchievement              { AchievementLvl = 5, ID = counter++, Title = "masters league legend",Target = 45,  Division = 3,   SpriteId = "achievement_mostgoals_5" });
        // Every season-win entry uses Division 3, so all of them track Masters League wins.
        AvailableAchievements.Add(new ccSeasonsWonAchievement                   { AchievementLvl = 1, ID = counter++, Title = "champion",           Target = 1,     Division = 3,   SpriteId = "achievement_seasons_1" });
        AvailableAchievements.Add(new ccSeasonsWonAchievement                   { AchievementLvl = 2, ID = counter++, Title = "triclops hero",      Target = 10,    Division = 3,   SpriteId = "achievement_seasons_2" });
        AvailableAchievements.Add(new ccSeasonsWonAchievement                   { AchievementLvl = 3, ID = counter++, Title = "triclops superhero", Target = 50,    Division = 3,   SpriteId = "achievement_seasons_3" });
        AvailableAchievements.Add(new ccSeasonsWonAchievement                   { AchievementLvl = 4, ID = counter++, Title = "triclops king",      Target = 250,   Division = 3,   SpriteId = "achievement_seasons_4" });
        AvailableAchievements.Add(new ccSeasonsWonAchievement                   { AchievementLvl = 5, ID = counter++, Title = "triclops god",       Target = 2500,  Division = 3,   SpriteId = "achievement_seasons_5" });
    }

    public static ccAchievements instance
    {
        get
        {
            // _instance is assigned before Load because Load writes the completed list into
            // _instance.
            if (_instance == null)
            {
                _instance   = new ccAchievements();
                Load();
            }

            return _instance;
        }
    }

    public static void Load()
    {
        // On first run the key is missing, so an empty list is stored at once and the key exists
        // from then on.
        if (PlayerPrefs.HasKey(KEY_SAVE))
        {
            string json = PlayerPrefs.GetString(KEY_SAVE);
            // The deserialized list replaces the in-memory one wholesale.
            var parse   = JsonConvert.DeserializeObject<List<int>>(json);
            _instance.CompletedAchievements = parse;
            Debug.Log("Achievements: loaded achievements. Completed = " + parse.Count);
        }
        else
        {
            _instance.CompletedAchievements = new List<int>();
            Save();
        }
    }

    /// <summary>
    /// Requires _instance to exist. It writes a JSON array such as [0,5,12] and flushes PlayerPrefs
    /// to disk.
    /// </summary>
    public static void Save()
    {
        string json = JsonConvert.SerializeObject(_instance.CompletedAchievements);
        PlayerPrefs.SetString(KEY_SAVE, json);
        PlayerPrefs.Save();
        Debug.Log("Achievements: saved achievements. Completed = " + _instance.CompletedAchievements.Count);
    }

    /// <summary>
    /// Requires _instance to exist, e.g. after instance or GetAvailable has been read. Duplicate
    /// IDs are ignored. Nothing is written to disk until Save is called.
    /// </summary>
    public static void SetComplete(ccAchievement achievement)
    {
        var completed = _instance.CompletedAchievements;

        if (!completed.Contains(achievement.ID))
            completed.Add(achievement.ID);
    }

    /// <summary>
    /// Only the stored key is removed. The in-memory list keeps its contents until the next Load.
    /// </summary>
    public static void ClearKeys()
    {
        PlayerPrefs.DeleteKey(KEY_SAVE);
    }

    /// <summary>
    /// Both accessors go through instance, so whichever is called first builds the registry and
    /// loads saved progress.
    /// </summary>
    public static List<ccAchievement> GetAvailable() { return instance.AvailableAchievements; }
    public static List<int> GetCompleted() { return instance.CompletedAchievements; }
}
