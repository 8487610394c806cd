namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The way that the leaderboard should be initialized around the
	/// player rank.  The UI will show other player ranks
	/// near the current player.
	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Leaderboard starts at the top rank.
		/// </summary>
		TopScores = 1,

		/// <summary>
		/// Leaderboard is centered on the player rank.
		/// </summary>
		PlayerCentered = 2
	}
}
