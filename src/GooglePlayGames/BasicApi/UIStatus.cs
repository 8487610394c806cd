namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Only Valid is positive, so any value ≤ 0 is a failure.
    /// </summary>
    public enum UIStatus
    {
        Valid = 1,

        /// <summary>
        /// UI operation was cancelled.
        /// </summary>
        UserClosedUI = -6,
        UiBusy = -12,
        LeftRoom = -18,

        /// <summary>
        /// Internal authorization error <br />
        ///   Failed to refresh tokens.
        ///   </summary>
        NotAuthorized = -3,
        VersionUpdateRequired = -4,

        /// <summary>
        /// Operation timed out.
        ///   </summary>
        Timeout = -5,
        InternalError = -2
    }
}
