namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Positive values mean success and negative ones failure, so callers can test status &gt; 0.
    /// Values are not listed in numeric order.
    /// </summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// Support for fetching the data from cache when there is no network connection.
        /// </summary>
        /// <remarks>
        /// <para><this>SuccessWithStale</this> is used for the fetching the data from cache
        ///       when there is no network connection. </para>
        /// <para>Setting the data source to <code>DataSource.ReadCacheOrNetwork</code>
        ///       will cause the callback method to be invoked a second time if the device has network access
        ///       and the data there is more recent than that found in the cache. </para>
        /// </remarks>
        Success = 1,

        /// <summary>
        /// The operation results are the most recent known from the player's device and
        ///       may be stale (not match with the server).
        ///   </summary>
        SuccessWithStale = 2,

        /// <summary>
        /// Authorization  <br />
        ///   Failed to refresh tokens.
        ///   </summary>
        NotAuthorized = -3,
        VersionUpdateRequired = -4,

        /// <summary>
        /// Operation has timed out.
        ///   </summary>
        Timeout = -5,
        /// <summary>
        /// The values -1 and -2 are listed last. Codes -2 to -5 match UIStatus entries of the same
        /// names.
        /// </summary>
        LicenseCheckFailed = -1,
        InternalError = -2
    }
}
