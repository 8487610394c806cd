namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Milestone state.
	/// </summary>
	public enum MilestoneState
	{
		/// <summary>
		/// Milestone state: Not started
		/// </summary>
		NotStarted = 1,
		/// <summary>
		/// Milestone state: Not completed
		/// </summary>
		NotCompleted = 2,
		/// <summary>
		/// Milestone state: Completed, but not claimed.
		/// </summary>
		CompletedNotClaimed = 3,
		/// <summary>
		/// Milestone state: Completed and claimed.
		/// </summary>
		Claimed = 4,
	}
}
