/// <summary>
/// Five leaderboard categories, from Championships (0) through MatchesPlayed (4).
/// </summary>
public enum ccLeaderboardType
{
    Championships,
    MatchWins,
    Goals,
    SeasonsPlayed,
	MatchesPlayed
};
