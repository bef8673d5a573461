/// <summary>
/// Holds the leaderboard ID that Fire.GameOver reports scores to.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_best_scores = "LEADERBOARD_ID_PLACEHOLDER";
}
