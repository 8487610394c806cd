namespace GooglePlayGames.BasicApi.SavedGame
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Defines a common contract for what do to with a saved game.
	/// Saved games in Play Game Services are cloud-based; they can be
	/// created, edited and deleted as long as the running application
	/// has the appropriate permissions.  A saved game can be created
	/// by opening a saved game that doesn't already exist.
	/// </summary>
	public interface ISavedGameClient
	{
		/// <summary>
		/// Opens a saved game by filename.If two clients attempt to commit data to
		/// the same saved game simultaneously, that saved game is said to be 'in
		/// conflict' and requires manual intervention by the players of the game.
		/// That resolution is performed by setting the callback via
		/// IPlayGamesPlatform.SetConflictResolutionHandler(handler) and calling
		/// one of:
		/// IPlayGamesPlatform.OpenWithAutomaticConflictResolution(...)
		/// IPlayGamesPlatform.OpenWithManualConflictResolution(...)<br />
		/// <br />
		/// Opening a saved game file that doesn't exist will create a
		/// new file with the proper filename.</summary>
		/// <param name="filename">Human-readable filename for the saved game to be opened.</param>
		/// <param name="source">If the metadata is already known for the saved game, and
		/// this metadata was obtained via a prior call to OpenAsync,
		/// FetchAsync, or FetchAllAsync, then this should be
		/// explicitly provided,; otherwise, a second fetch
		/// operation will take place. In summary, this is an
		/// optimization which may save a round-trip.</param>
		/// <param name="resolutionStrategy">The strategy to resolve the conflict when it happens.</param>
		/// <param name="callback">Method to call with the result of this open request.
		/// The returned ISavedGameMetadata may or may not be the same
		/// object as previously passed in; even if the data refers to
		/// the same saved game the actual object may be different.</param>
		void OpenWithAutomaticConflictResolution(
			string filename,
			DataSource source,
			ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		/// <summary>
		/// Opens a saved game by filename.If two clients attempt to commit data to
		/// the same saved game simultaneously, that saved game is said to be 'in
		/// conflict' and requires manual intervention by the players of the game.
		/// That resolution is performed by setting the callback via
		/// this method and <code>conflictCallback</code>.<br />
		/// <br />
		/// Opening a saved game file that doesn't exist will create a
		/// new file with the proper filename.</summary>
		/// <param name="filename">Human-readable filename for the saved game to be opened.</param>
		/// <param name="source">If the metadata is already known for the saved game, and
		/// this metadata was obtained via a prior call to <code>OpenWithAutomaticConflictResolution</code>,
		/// <code>OpenWithManualConflictResolution</code> methods,
		/// this metadata was obtained via a prior call to FetchAsync,
		/// or FetchAllAsync, then this should be
		/// explicitly provided,; otherwise, a second fetch operation will take place.
		/// In summary, this is an optimization which may save a round-trip.</param>
		/// <param name="prefetchDataOnConflict">Optimization, used when a conflict happens.
		/// If set to true, the original and unmerged saved game data will
		/// also be fetched and passed to conflictCallback
		/// along with the conflict resolver.  This may save on a round-trip.
		/// If not, it is not fetched until
		/// SavedGameMetadata.ReadData
		/// is called.</param>
		/// <param name="conflictCallback">Method to call when there is a conflict and data
		/// must be merged or replaced.</param>
		/// <param name="completedCallback">Method to call with the result of this open request.
		/// The returned SavedGameMetadata may or may not be the same
		/// object as previously passed in; even if the data refers to
		/// the same saved game the actual object may be different.</param>
		void OpenWithManualConflictResolution(
			string filename,
			DataSource source,
			bool prefetchDataOnConflict,
			ConflictCallback conflictCallback,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

		/// <summary>
		/// Reads the binary data from a saved game.Note that the binary data for
		/// the saved game can be very large (up to 25MB), because of this
		/// memory pressure issue it is not returned in any of the other data
		/// structures or cached anywhere; as such every call to ReadBinaryData
		/// incurs a round-trip cost to the game servers to fetch the data.
		/// You should cache this data yourself if it is needed multiple times.</summary>
		/// <param name="metadata">Metadata for the saved game to read the binary data for.</param>
		/// <param name="completedCallback">
		/// Method to call with the data.
		/// This data can be saved and passed to CommitUpdateAsync.</param>
		void ReadBinaryData(
			ISavedGameMetadata metadata,
			Action<SavedGameRequestStatus, byte[]> completedCallback);

		/// <summary>
		/// Displays the saved games UI with configurable display options
		/// </summary>
		/// <param name="uiTitle">Title of the UI</param>
		/// <param name="maxDisplayedSavedGames">Max number of games to be shown on the selection view. Any value less than 1
		/// or greater than the allowed max will use the allowed max</param>
		/// <param name="showCreateSaveUI">If set to true we will also allow creating new save from the displayed UI</param>
		/// <param name="showDeleteSaveUI">If set to true, we will also allow deleting a save from the displayed UI</param>
		/// <param name="callback">A callback to receive the result of the operation</param>
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

		/// <summary>
		/// Commits the given byte[] and metadata updates to the cloud.
		/// </summary>
		/// <param name="metadata">Metadata for the saved game to update.</param>
		/// <param name="updateForMetadata">A SavedGameMetadataUpdate object to
		/// propagate to the cloud.</param>
		/// <param name="updatedBinaryData">Data to write to the file. Note that if this is
		/// specified, it should be at most 256K.  This
		/// will be the new contents of the saved game.</param>
		/// <param name="callback">Method to call with the resulting metadata once the update has
		/// been committed to the cloud.</param>
		void CommitUpdate(
			ISavedGameMetadata metadata,
			SavedGameMetadataUpdate updateForMetadata,
			byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		/// <summary>
		/// Fetches all of the player's saved games; the default possible sorting
		/// will have conflicting games first, and then saved games
		/// by descending modified timestamp order. Note that FetchAllAsync(()
		/// will return all saved games for the current user, even those created
		/// or modified by a different application.</summary>
		/// <param name="source">Whether or not to fetch allowing results from the local cache.</param>
		/// <param name="callback">Method to call with the player's saved games.</param>
		void FetchAllSavedGames(
			DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

		/// <summary>
		/// Deletes a saved game from the cloud and the local cache.
		/// </summary>
		/// <param name="metadata">Metadata for the saved game to be deleted.
		/// Cannot be null.</param>
		void Delete(ISavedGameMetadata metadata);
	}
}
