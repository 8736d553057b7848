/*
 * Accumulates one player-team versus opponent-team matchup: matches played, goals for and against,
 * and a rolling window of the last MAX_MATCH_OUTCOMES outcomes. Add updates the totals and pushes
 * the outcome into the window. Wins, Ties and Losses count outcomes inside that window and are
 * left out of JSON.
 */
using System;
using Newtonsoft.Json;

//Stores how many times I played against (CpuTeamIndex) using team (PlayerTeamIndex)
public class ccArcadeStats
{
    /// <summary>
    /// Window size. Slots holding -1 are empty, so outcome values must never be -1.
    /// </summary>
    public const int    MAX_MATCH_OUTCOMES  = 10;

    public ccArcadeStats()
    {
        initMatchOutcomes();
    }
    
    public int  PlayerTeamIndex     { get; set; }
    public int  OpponentTeamIndex   { get; set; }
    public int  MatchesPlayed       { get; set; }
    public int  GoalsScored         { get; set; }
    public int  GoalsConceded       { get; set; }
    
    public int[] MatchOutcomes      { get; set; }

    [JsonIgnore]
    public int  Wins
    {
        get
        {
            int count = 0;
            // Only the first min(MatchesPlayed, 10) slots are scanned; with 3 matches played that
            // is slots 0 to 2.
            for (int i = 0; i < Math.Min(MatchesPlayed, MatchOutcomes.Length); i++)
                if (MatchOutcomes[i] == (int)ccMatchOutcome.Win) count++;
            return count;
        }
    }

    [JsonIgnore]
    public int  Ties
    {
        get
        {
            int count = 0;
            for (int i = 0; i < Math.Min(MatchesPlayed, MatchOutcomes.Length); i++)
                if (MatchOutcomes[i] == (int)ccMatchOutcome.Tie) count++;
            return count;
        }
    }

    [JsonIgnore]
    public int  Losses
    {
        get
        {
            int count = 0;
            for (int i = 0; i < Math.Min(MatchesPlayed, MatchOutcomes.Length); i++)
                if (MatchOutcomes[i] == (int)ccMatchOutcome.Loss) count++;
            return count;
        }
    }

    //--------------------------------------
    // Instance methods
    //======================================
    public void Add(ccMatchResult result)
    {
        //Default parameter issue
        if (MatchOutcomes == null)
            initMatchOutcomes();

        // MatchesPlayed keeps counting past 10, while the window holds only the latest outcomes.
        MatchesPlayed++;
        storeOutcome((int)result.MatchOutcome);

        var goals   = result.Goals;
        for (int i = 0; i < goals.Count; i++)
        {
            // Each goal's IsCPU flag decides whether it counts as conceded or scored.
            if (goals[i].IsCPU)     GoalsConceded++;
            else                    GoalsScored++;
        }
    }

    private void storeOutcome(int outcome)
    {
        // The window is full when the last slot is set. The shift drops the oldest outcome and
        // frees the last slot, which the loop then fills. Example: with 10 stored, the new outcome
        // lands in slot 9.
        int len     = MatchOutcomes.Length;
        if (MatchOutcomes[len-1] != -1)
            shiftMatchOutcomes();

        for (int i = 0; i < len; i++)
            if (MatchOutcomes[i] == -1)
            {
                MatchOutcomes[i] = outcome;
                break;
            }
    }

    private void initMatchOutcomes()
    {
        //Throw em all -1 first, or something that doesn't normally fit the rule
        MatchOutcomes = new int[MAX_MATCH_OUTCOMES];
        for (int i = 0, len = MatchOutcomes.Length; i < len; i++)
            MatchOutcomes[i] = -1;
    }

    /// <summary>
    /// Moves each outcome one slot left, discarding slot 0, and marks the last slot empty.
    /// </summary>
    private void shiftMatchOutcomes()
    {
        int len     = MatchOutcomes.Length;
        for (int i = 0; i < len - 1; i++)
        {
            MatchOutcomes[i] = MatchOutcomes[i+1];
        }
        MatchOutcomes[len - 1] = -1;
    }
}
