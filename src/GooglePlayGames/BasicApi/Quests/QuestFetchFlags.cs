namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// Flags to use when calling the IEventClient.FetchQuests method.
	/// </summary>
	[System.Flags]
	public enum QuestFetchFlags
	{
		/// <summary>
		/// Flags: Upcoming quest
		/// </summary>
		Upcoming = 1,

		/// <summary>
		/// Flags: Open quest
		/// </summary>
		Open = 2,

		/// <summary>
		/// Flags: Accepted quest
		/// </summary>
		Accepted = 4,

		/// <summary>
		/// Flags: Completed quest
		/// </summary>
		Completed = 8,

		/// <summary>
		/// Flags: CompletedNotClaimed quest
		/// </summary>
		CompletedNotClaimed = 16,

		/// <summary>
		/// Flags: Expired quest
		/// </summary>
		Expired = 32,

		/// <summary>
		/// Flags: EndingSoon quest
		/// </summary>
		EndingSoon = 64,

		/// <summary>
		/// Flags: Failed quest
		/// </summary>
		Failed = 128,

		/// <summary>
		/// Flags: All quests
		/// </summary>
		All = -1
	}
}
