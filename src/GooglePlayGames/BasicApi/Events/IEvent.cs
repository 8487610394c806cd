namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// An in game event.
	/// </summary>
	public interface IEvent
	{
		/// <summary>
		/// Gets the ID of the event.
		/// </summary>
		/// <value>The event ID.</value>
		string Id { get; }

		/// <summary>
		/// Gets the name of the event.
		/// </summary>
		/// <value>The name of the event.</value>
		string Name { get; }

		/// <summary>
		/// Gets the description of the event.
		/// </summary>
		/// <value>The description of the event.</value>
		string Description { get; }

		/// <summary>
		/// Gets the URL that can be used to fetch the image associated with this event.
		/// </summary>
		/// <value>The image URL.</value>
		string ImageUrl { get; }

		/// <summary>
		/// Gets the current count of the event.
		/// </summary>
		/// <value>The current count of the event.</value>
		ulong CurrentCount { get; }

		/// <summary>
		/// Gets the current visibility state of the event.
		/// </summary>
		/// <value>The current visibility state of the event.</value>
		EventVisibility Visibility { get; }
	}
}
