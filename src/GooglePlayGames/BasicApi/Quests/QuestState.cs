namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Possible states of a Quest.
	/// </summary>
	public enum QuestState
	{
		/// <summary>
		/// Quest state: Upcoming
		/// </summary>
		Upcoming = 1,
		/// <summary>
		/// Quest state: Open
		/// </summary>
		Open = 2,
		/// <summary>
		/// Quest state: Accepted
		/// </summary>
		Accepted = 3,
		/// <summary>
		/// Quest state: Completed
		/// </summary>
		Completed = 4,
		/// <summary>
		/// Quest state: Expired
		/// </summary>
		Expired = 5,
		/// <summary>
		/// Quest state: Failed
		/// </summary>
		Failed = 6
	}
}
