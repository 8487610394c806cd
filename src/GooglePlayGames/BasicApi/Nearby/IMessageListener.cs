namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Callbacks that will be invoked when messages are received from a remote endpoint.
	/// </summary>
	/// <remarks>
	/// <para>This class is provided as an optional, additional way to handle messaging events.
	/// Instances conforming to the <code>IMessageHandler</code> interface can be provided
	/// on a per-remote-endpoint basis when calling the <code>SendReliable</code> or
	/// <code>SendUnreliable</code> methods on the
	/// <code>
	/// <see cref="INearbyConnectionClient" />
	/// </code>
	/// interface, to handle messaging events associated with that endpoint.</para>
	/// <para>Alternatively, the same callback methods can be provided in the form of
	/// delegates or <code>std::function</code> objects at the time
	/// the <code>
	/// <see cref="INearbyConnectionClient" />
	/// </code>
	/// instance is created. In that case, these callback methods will be used to handle
	/// <b>all</b> messaging events, except for those events handled by an instance of
	/// <code>IMessageHandler</code>.</para>
	/// </remarks>
	public interface IMessageListener
	{
		/// <summary>
		/// Called when a message is received from a remote endpoint.
		/// </summary>
		/// <remarks>
		/// <para>If this method is called as a result of a reliable message, the message is
		/// immediately  added to the back of the message queue, and will be passed to
		/// the <code>OnMessageReceived</code> method in the same order as the one in which
		/// the messages were sent by the remote endpoint.</para>
		/// <para> If this method is called for an unreliable message, then it should not be
		/// assumed that this method will be called for every message that was sent by the
		/// remote endpoint, and the messages may not be received in the same order as the
		/// one     in which they were sent.
		///   <br /></para>
		/// </remarks>
		/// <param name="remoteEndpointId">The endpoint id from which the message was sent.</param>
		/// <param name="data">The data in the message.</param>
		/// <param name="isReliableMessage">True if this was a reliable message, false otherwise.</param>
		void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

		/// <summary>
		/// Called when a remote endpoint is disconnected, or otherwise can no longer
		/// communicate with the local endpoint.
		/// </summary>
		/// <remarks>
		/// <para>If the connection is disconnected on the remote endpoint, but the
		/// remote endpoint can still communicate with the local endpoint, then the
		/// <code>OnRemoteEndpointDisconnected</code> method will get called      on the
		/// local endpoint when the local endpoint attempts to send a message to the
		/// remote endpoint. </para>
		/// </remarks>
		/// <param name="remoteEndpointId">The endpoint id to which the local endpoint was connected.</param>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}
}
