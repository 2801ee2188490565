/*
 * Subclasses supply the player, zone, instance and account figures through the abstract
 * properties, and the serialized fields give the server url, game id, shop type and store.
 * PostAwakeSystem calls Initialize, which creates the TrackingService. Track and SendClientFunnel
 * both go through that service, so they must not run before Initialize has. SendClientFunnel takes
 * an event object from the service, fills in every field and passes it to Track.
 */
namespace ElroRia.Moonshots.CoreTracking
{
	using System;
	using Elroria.Core.Tracking;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	/// <summary>
	/// Base of a game's tracking: the ids every event carries, the session count and type, and
	/// the client funnel; events are posted to the tracking server set on the system.
	/// </summary>
	public abstract class CoreTrackingSystem : MoonshotsMonoBehaviour, ISystem
	{
		public enum SessionType
		{
			Normal,
			First,
			Update
		}

		[SerializeField]
		private string _trackingServerUrl;

		[SerializeField]
		private int _gameId;

		[SerializeField]
		private int _shopType;

		[SerializeField]
		private StoreType _storeId;

		protected TrackingService _trackingService;

		/// <summary>
		/// Until a subclass sets it, this holds Normal, the enum's first member. SendClientFunnel
		/// sends its name as text, such as "First".
		/// </summary>
		protected SessionType _sessionType;

		public abstract int NetworkId { get; }

		public abstract int ZoneId { get; }

		protected abstract int InstanceId { get; }

		protected abstract long PlayerId { get; }

		public abstract string AccountHash { get; }

		public abstract string GameState { get; }

		public abstract int SessionCount { get; }

		protected int GameId
		{
			get { return _gameId; }
		}

		protected int ShopType
		{
			get { return _shopType; }
		}

		protected StoreType StoreId
		{
			get { return _storeId; }
		}

		protected int EventMappingVersion
		{
			get { return CheckOutConstants.MAPPING_VERSION; }
		}

		protected string GameVersion
		{
			get { return Application.version; }
		}

		public virtual void AwakeSystem()
		{
		}

		public virtual void PostAwakeSystem()
		{
			// The returned promise is ignored here. Initialize creates the service before
			// returning and resolves at once, so the service is ready when PostAwakeSystem ends.
			Initialize();
		}

		public virtual IPromise Initialize()
		{
			_trackingService = new TrackingService(_trackingServerUrl, this);
			return Promise.Resolved();
		}

		/// <summary>
		/// Seconds since 1970 (UTC).
		/// </summary>
		protected int Timestamp()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		protected long TimestampMicroseconds()
		{
			// The value is milliseconds times 1000, so its last three digits are always zero:
			// 1,700,000,000,123 ms gives 1,700,000,000,123,000.
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000;
		}

		protected void Track(TrackingEvent trackingEvent)
		{
			_trackingService.Send(trackingEvent);
		}

		public void SendClientFunnel(string funnelStateName)
		{
			// The service hands out the event object, and each field is set before the event is
			// sent.
			var eventData = _trackingService.GetEvent<ClientFunnel>();
			eventData.GameId = GameId;
			eventData.NetworkId = NetworkId;
			eventData.ZoneId = ZoneId;
			eventData.InstanceId = InstanceId;
			eventData.PlayerId = PlayerId;
			eventData.Account_hash = AccountHash;
			eventData.Session_count = SessionCount;
			// The session type goes out as its enum name, while Client_timestamp is whole seconds
			// from Timestamp.
			eventData.Session_type = _sessionType.ToString();
			eventData.Game_state = GameState;
			eventData.Funnel_state_name = funnelStateName;
			eventData.Client_version = GameVersion;
			eventData.Client_timestamp = Timestamp();
			Track(eventData);
		}
	}
}
