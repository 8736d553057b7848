/*
 * Records one finished match: teams, scores, the CPU's side, flags and the goal list. Derived
 * properties read scores and teams as player or CPU by checking which side the CPU took. GetData
 * and FromData round-trip the object through JSON, leaving out the JsonIgnore members. SaveToParse
 * uploads a summary row to the Parse "MatchResult" class.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

#region JSON serialized members variables

public class ccMatchResult
{
    public ccCountries HomeTeam;
    public ccCountries AwayTeam;
    public int FinalHomeScore;
    public int FinalAwayScore;

    [JsonIgnore]
    public ccMatchOutcome MatchOutcome
    {
        get
        {
            // The player is the side the CPU is not on; e.g. CpuSide Home with a 2–3 final gives
            // player 3 and CPU 2, a Win.
            int playerScore = CpuSide == ccSide.Home ? FinalAwayScore : FinalHomeScore;
            int cpuScore = CpuSide == ccSide.Home ? FinalHomeScore : FinalAwayScore;

            if (playerScore > cpuScore)
            {
                return ccMatchOutcome.Win;
            }
            else if (playerScore == cpuScore)
            {
                return ccMatchOutcome.Tie;
            }
            
            return ccMatchOutcome.Loss;
        }
    }

    [JsonIgnore]
    public int FinalPlayerScore
    { get { return (CpuSide == ccSide.Home ? FinalAwayScore : FinalHomeScore); } }
    
    [JsonIgnore]
    public int FinalCpuScore
    { get { return (CpuSide == ccSide.Home ? FinalHomeScore : FinalAwayScore); } }

    [JsonIgnore]
    public int PlayerTeamIndex
    { get { return (int)(CpuSide == ccSide.Away ? HomeTeam : AwayTeam); } }

    [JsonIgnore]
    public int CpuTeamIndex
    { get { return (int)(CpuSide == ccSide.Away ? AwayTeam : HomeTeam); } }
    
    /// <summary>
    /// Not written by GetData, so a result rebuilt with FromData has zero here.
    /// </summary>
    [JsonIgnore]
    public int NumBombsUsed { get; set; }
    
    public int PlayerTriclopsID { get; set; }
    public int PlayerFinalEnergy { get; set; }
    public ccMatchType MatchType { get; set; }
    public bool IsQuickPlay { get; set; }
    public bool IsRematch { get; set; }
    public bool IsMatchComplete { get; set; }
    public bool IsForfeit { get; set; }
    
    public List<ccGoalData> Goals { get; set; }
    
    /// <summary>
    /// Defaults to Away, making the player the home side unless it is changed.
    /// </summary>
    public ccSide CpuSide = ccSide.Away;

    #endregion
    
    public ccMatchResult()
    {
        // -1 until EndMatch assigns the player's triclops.
        PlayerTriclopsID = -1;
        PlayerFinalEnergy = 0;
        
        Goals = new List<ccGoalData>();
    }

    public void SaveToParse()
    {
        // Returns without saving when the Parse manager is missing or disabled.
        if (ccParseManager.Instance == null || !ccParseManager.Instance.IsEnabled)
            return;
        
        if (ccProfile.HasPlayerId)
        {
            var item = new Parse.ParseObject("MatchResult");

            // write player identification (in lieu of having to perform the join query - useless with Parse free version)
            item["PlayerID"] = ccProfile.Current.PlayerId;
            item["HomeIdx"] = (int)this.HomeTeam;
            item["AwayIdx"] = (int)this.AwayTeam;
            // Country names are stored next to the indices so rows read alone.
            item["Home"] = ccCountryInfo.GetName(this.HomeTeam);
            item["Away"] = ccCountryInfo.GetName(this.AwayTeam);
            
            item["HomeScore"] = this.FinalHomeScore;
            item["AwayScore"] = this.FinalAwayScore;
            item["BombsUsed"] = NumBombsUsed;
            item["PlayerLevel"] = ccProfile.Current.SelectedTriclops.LevelAverage;
            item["Outcome"] = GetOutcome();
            item["MatchType"] = GetMatchType();
            item["CpuSide"] = (int)this.CpuSide;
            item["IsQuickPlay"] = IsQuickPlay;
            item["IsRematch"] = IsRematch;
            item["IsForfeit"] = IsForfeit;
            item["Platform"] = Application.platform.ToString();
            item["Version"] = Garvitro.Instance.Version.ToString();
        
            // Season and division are written only for season matches.
            if (MatchType == ccMatchType.Season)
            {
                item["Season"] = ccSeason.Instance.Number;
                item["Division"] = ccSeason.Instance.Division;
            }
        
            // The save is started without waiting for it to finish.
            item.SaveAsync();
        }
        else
        {
            Debug.Log("MatchResult: can't save match result to Parse as there's no player id");
        }
    }

    public string GetData()
    {
        return JsonConvert.SerializeObject(this);
    }
    
    public ccCountry GetCountry(ccSide side)
    {
        return (side == ccSide.Home ? ccCountryHelper.Instance.GetCountry(HomeTeam) : ccCountryHelper.Instance.GetCountry(AwayTeam));
    }

    public string GetMatchOutcomeComment()
    {
        var homeTeamName = ccCountryInfo.GetName(HomeTeam);
        var awayTeamName = ccCountryInfo.GetName(AwayTeam);

        // MatchOutcome compares the player's score with the CPU's, which is a tie exactly when the
        // home and away scores are equal.
        if (MatchOutcome == ccMatchOutcome.Tie)
            return (homeTeamName + " ties " + awayTeamName);
        
        var goalDifference = Mathf.Abs(FinalHomeScore-FinalAwayScore);
        
        var verb = string.Empty;
        // Example: 6–1 gives a difference of 5 and the verb " crushes "; 2–1 gives " beats ".
        if (goalDifference >= 7)
            verb = " destroys ";
        else if (goalDifference >= 5)
            verb = " crushes ";
        else if (goalDifference >= 3)
            verb = " dominates ";
        else
            verb = " beats ";

        // The winner's name leads.
        if (FinalHomeScore > FinalAwayScore)
            return (homeTeamName + verb + awayTeamName);
        else
            return (awayTeamName + verb + homeTeamName);
    }
    
    public string GetScoreComment()
    {
        // The winner's score is listed first.
        if (FinalAwayScore > FinalHomeScore)
        {
            // Example: home 1, away 4 returns "4-1"; a tie lists home first.
            return FinalAwayScore + "-" + FinalHomeScore;
        }

        return FinalHomeScore + "-" + FinalAwayScore;
    }
    
    public static ccMatchResult FromData(string data)
    {
        return JsonConvert.DeserializeObject<ccMatchResult>(data);
    }

    /// <summary>
    /// Single-letter outcome from the player's side, as stored in the Parse row.
    /// </summary>
    public string GetOutcome()
    {
        if (MatchOutcome == ccMatchOutcome.Win)
            return "W";
        
        if (MatchOutcome == ccMatchOutcome.Tie)
            return "T";
        
        return "L";
    }
    
    public string GetMatchType()
    {
        // Every match type other than Season is reported as "Arcade".
        if (MatchType == ccMatchType.Season)
            return "Season";
        
        return "Arcade";
    }
}
