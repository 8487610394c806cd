namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Leaderboard collection metadata for leaderboard search.
	/// </summary>
	public enum LeaderboardCollection
	{
		/// <summary>
		/// Search for data collected from all players.
		/// </summary>
		Public = 1,
		/// <summary>
		/// Search for data collected from players' social network.
		/// </summary>
		Social = 2,
	}
}
