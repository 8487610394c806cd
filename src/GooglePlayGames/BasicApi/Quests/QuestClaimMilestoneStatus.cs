namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Quest claim milestone status codes.
	/// </summary>
	public enum QuestClaimMilestoneStatus
	{
		/// <summary>
		/// The milestone has been successfully claimed.
		/// </summary>
		Success = 0,
		/// <summary>
		/// A generic bad input error.
		/// </summary>
		BadInput = 1,
		/// <summary>
		/// A generic internal error.
		/// </summary>
		InternalError = 2,
		/// <summary>
		/// An error that occurs when you provide an invalid auth token.
		/// </summary>
		NotAuthorized = 3,
		/// <summary>
		/// An error that occurs when client timeouts.
		/// </summary>
		Timeout = 4,
		/// <summary>
		/// An error that occurs when trying to claim a milestone that was
		/// already claimed.
		/// </summary>
		MilestoneAlreadyClaimed = 5,
		/// <summary>
		/// An error that occurs when trying to claim a milestone fails.
		/// </summary>
		MilestoneClaimFailed = 6,
	}
}
