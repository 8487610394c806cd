namespace GooglePlayGames.BasicApi.Quests
{
	using System;

	/// <summary>
	/// A quest.
	/// </summary>
	public interface IQuest
	{
		/// <summary>
		/// Gets the ID of the quest.
		/// </summary>
		/// <value>The ID of the quest.</value>
		string Id { get; }

		/// <summary>
		/// Gets the name of the quest.
		/// </summary>
		/// <value>The name of the quest.</value>
		string Name { get; }

		/// <summary>
		/// Gets the description of the quest.
		/// </summary>
		/// <value>The description of the quest.</value>
		string Description { get; }

		/// <summary>
		/// Gets the banner image URL.
		/// </summary>
		/// <value>The banner URL.</value>
		string BannerUrl { get; }

		/// <summary>
		/// Gets the icon image URL.
		/// </summary>
		/// <value>The icon URL.</value>
		string IconUrl { get; }

		/// <summary>
		/// Gets the start time of the quest.
		/// </summary>
		/// <value>The start time of the quest.</value>
		DateTime StartTime { get; }

		/// <summary>
		/// Gets the expiration time of the quest.
		/// </summary>
		/// <value>The expiration time of the quest.</value>
		DateTime ExpirationTime { get; }

		/// <summary>
		/// Gets the accepted time of the quest.
		/// </summary>
		/// <value>The accepted time of the quest. This will be null if the quest has not been accepted by the player.</value>
		DateTime? AcceptedTime { get; }

		/// <summary>
		/// Gets the milestone for the quest.
		/// </summary>
		/// <value>The milestone.</value>
		IQuestMilestone Milestone { get; }

		/// <summary>
		/// Gets the state of the quest.
		/// </summary>
		/// <value>The state of the quest.</value>
		QuestState State { get; }
	}
}
