// Stand-in for Google Play games: leaderboards kept in memory, each with its best score. No sign-in.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager
{
	public static readonly GooglePlayManager instance = new GooglePlayManager();
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public void SubmitScoreById(string leaderboardId, long score)
	{
		long best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
	}

	public void showLeaderBoardById(string leaderboardId)
	{
		long best;
		scores.TryGetValue(leaderboardId, out best);
		Debug.Log("Leaderboard " + leaderboardId + ": best " + best);
	}
}
