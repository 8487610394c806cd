namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Leaderboard time span metadata for leaderboard search.
	/// </summary>
	public enum LeaderboardTimeSpan
	{
		/// <summary>
		/// Values start at 1, so a default 0 is not a valid span.
		/// </summary>
		Daily = 1,
		Weekly = 2,
		AllTime = 3
	}
}
