// Stand-in for the Google Play Games plugin types that src/GooglePlayGames names and lacks. Nothing
// calls them: declarations only.
namespace GooglePlayGames.BasicApi.SavedGame {
	public interface ISavedGameMetadata { }
	public enum SavedGameRequestStatus { }
	public enum SelectUIStatus { }
	public struct SavedGameMetadataUpdate { }
}

namespace GooglePlayGames.BasicApi.Nearby {
	public struct EndpointDetails { }
}
