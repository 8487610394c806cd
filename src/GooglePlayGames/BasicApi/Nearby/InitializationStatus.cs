namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Initialization status metadata.
	/// </summary>
	public enum InitializationStatus
	{
		/// <summary>
		/// Unlike the other status enums, success here is 0 and errors are positive.
		/// </summary>
		Success = 0,
		VersionUpdateRequired = 1,
		InternalError = 2
	}
}
