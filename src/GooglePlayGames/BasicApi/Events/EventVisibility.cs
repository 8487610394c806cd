namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Event visibility metadata.
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// Event visibility: Hidden
		/// </summary>
		Hidden = 1,
		/// <summary>
		/// Event visibility: Visible
		/// </summary>
		Revealed = 2,
	}
}
