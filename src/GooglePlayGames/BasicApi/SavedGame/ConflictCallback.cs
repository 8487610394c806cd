namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// Called in the result of a conflict; two different clients tried to write
	/// the same saved game simultaneously.
	/// </summary>
	/// <remarks>The handler should call IConflictResolver.ChooseMetadata 
	///   once it has chosen which metadata should be used for resolution.</remarks>
	/// <param name="resolver">Resolver.  Call IConflictResolver.ChooseMetadata as they determine how to resolve 
	///   the conflict.</param>
	/// <param name="original">Major version of the original saved game.</param>
	/// <param name="originalData">Saved game data of the original saved game.</param>
	/// <param name="unmerged">Major version of the saved game which was attempted to be 
	///   committed.</param>
	/// <param name="unmergedData">Saved game data of the saved game which was attempted 
	///   to be committed.</param>
	public delegate void ConflictCallback(
		IConflictResolver resolver,
		ISavedGameMetadata original,
		byte[] originalData,
		ISavedGameMetadata unmerged,
		byte[] unmergedData);
}
