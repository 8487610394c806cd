namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Invoked in the result of a conflict with two different clients tried to write
	/// the same saved game simultaneously.
	/// </summary>
	public interface IConflictResolver
	{
		/// <summary>Call ChooseMetadata to decide which metadata should be committed.
		/// </summary>
		/// <remarks>
		/// The storage API cannot merge data from two clients; it
		/// cannot guess how the developers would prefer to combine data from two
		/// data sets.  Instead, it has to present that information to you for
		/// resolution in the form of a ConflictResolver.  The conflict
		/// resolver is involked with the current, original, version of the data,
		/// as well as the "conflicting".  Once you've either opened the
		/// conflicting version independently, or merged it yourself, you can call
		/// ChooseMetadata to choose which version of the metadata, and therefore
		/// the data, should be used.
		/// </remarks>
		/// <param name="chosenMetadata">Metadata for the saved game which should be committed.
		/// Whichever metadata is chosen, the data for it should reflect any merges
		/// performed.</param>
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}
}
