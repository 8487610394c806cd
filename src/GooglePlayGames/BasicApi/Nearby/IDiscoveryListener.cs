namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Callbacks that will be called when endpoints are discovered or lost.
	/// </summary>
	/// <remarks>
	/// <para>This class is provided as an optional, additional way to handle discovery events.
	/// Instances conforming to the <code>IDiscoveryListener</code> interface can be provided
	/// on a per-request basis when calling the <code>StartAdvertising</code> and
	/// <code>StartDiscovery</code> methods on the
	/// <code>
	/// <see cref="INearbyConnectionClient" />
	/// </code>
	/// interface, to handle discovery events associated with that request.</para>
	/// <para>Alternatively, the same callback methods can be provided in the form of
	/// delegates or <code>std::function</code> objects at the time
	/// the <code>
	/// <see cref="INearbyConnectionClient" />
	/// </code>
	/// instance is created. In that case, these callback methods will be used to \
	/// handle <b>all</b> discovery events, except for those events handled by an
	/// instance of <code>IDiscoveryListener</code>.</para>
	/// </remarks>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Called when an endpoint is discovered.
		/// </summary>
		/// <param name="discoveredEndpoint">The endpoint that was discovered.</param>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Called when a previously advertised endpoint is lost.
		/// </summary>
		/// <param name="lostEndpointId">The ID of the endpoint that was lost.</param>
		void OnEndpointLost(string lostEndpointId);
	}
}
