namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// An enum for conflict resolution mechanisms usable when you are trying to replace
	/// an IN_CONFLICT saved game metadata.
	/// </summary>
	public enum ConflictResolutionStrategy
	{
		/// <summary>
		/// Resolve the conflict by selecting the one with the longest time of playing, assumed to have
		/// the most progress.
		/// </summary>
		UseLongestPlaytime,
        
		/// <summary>
		/// Resolve the conflict by selecting the original saved game.
		/// </summary>
		UseOriginal,

		/// <summary>
		/// Resolve the conflict by selecting the unmerged saved game.
		/// </summary>
		UseUnmerged,
	}
}
