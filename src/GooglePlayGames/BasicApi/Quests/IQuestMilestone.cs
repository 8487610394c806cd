namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	/// A quest milestone.
	/// </summary>
	public interface IQuestMilestone
	{
		/// <summary>
		/// Gets the ID of the quest milestone.
		/// </summary>
		/// <value>The ID of the quest milestone.</value>
		string Id { get; }

		/// <summary>
		/// Gets the ID of the event associated with this quest milestone.
		/// </summary>
		/// <value>The ID of the event associated with this quest milestone.</value>
		string EventId { get; }

		/// <summary>
		/// Gets the ID of the quest associated with this quest milestone.
		/// </summary>
		/// <value>The ID of the quest associated with this quest milestone.</value>
		string QuestId { get; }

		/// <summary>
		/// Gets the current count of the event.
		/// </summary>
		/// <value>The current count of the event.</value>
		ulong CurrentCount { get; }

		/// <summary>
		/// Gets the target count of the event, i.e. the count that the player must
		/// reach to complete this quest milestone.
		/// </summary>
		/// <value>The target count of the event.</value>
		ulong TargetCount { get; }

		/// <summary>
		/// Gets the completion reward data.
		/// </summary>
		/// <value>The completion reward data.</value>
		byte[] CompletionRewardData { get; }

		/// <summary>
		/// Gets the state of the quest milestone.
		/// </summary>
		/// <value>The state of the quest milestone.</value>
		MilestoneState State { get; }
	}
}
