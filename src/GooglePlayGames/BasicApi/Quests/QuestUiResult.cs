namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Quest UI result codes.
	/// </summary>
	public enum QuestUiResult
	{
		/// <summary>
		/// UI result was success. A request to accept a quest is
		/// returned to the game.
		/// </summary>
		UserRequestsQuestAcceptance = 0,
		/// <summary>
		/// UI result was success. A request to claim a milestone is
		/// returned to the game.
		/// </summary>
		UserRequestsMilestoneClaiming = 1,
		/// <summary>
		/// A generic bad input error.
		/// </summary>
		BadInput = 2,
		/// <summary>
		/// A generic internal error.
		/// </summary>
		InternalError = 3,
		/// <summary>
		/// UI operation was cancelled.
		/// </summary>
		UserCanceled = 4,
		/// <summary>
		/// An error that occurs when you provide an invalid auth token.
		/// </summary>
		NotAuthorized = 5,
		/// <summary>
		/// An error that occurs when the game is using an old version.
		/// </summary>
		VersionUpdateRequired = 6,
		/// <summary>
		/// An error that occurs when client timeouts.
		/// </summary>
		Timeout = 7,
		/// <summary>
		/// An error that occurs when another UI operation is already in flight.
		/// </summary>
		UiBusy = 8
	}
}
