// Stand-in for the online leaderboard, which can't be had here: it keeps the last score of each board.
using System.Collections.Generic;

public static class MPLeaderboard
{
	public static Dictionary<LeaderboardType, int> scores = new Dictionary<LeaderboardType, int> ();

	public static void SetScore (LeaderboardType board, int score)
	{
		scores [board] = score;
	}
}
