namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Quest acceptance status codes.
	/// </summary>
	public enum QuestAcceptStatus
	{
		/// <summary>
		/// The quest has been successfully accepted.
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
		/// An error that occurs when the quest is no longer available
		/// (e.g. it has been revoked or has expired).
		/// </summary>
		QuestNoLongerAvailable = 5,
		/// <summary>
		/// An error that occurs when the quest is not started yet.
		/// </summary>
		QuestNotStarted = 6,
	}
}
