namespace Elroria.Core.Tracking{


	#region Constants
	/// <summary>
	/// Constants used explicitly for tracking Check Out event ID 79, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX_CHECKOUT and custom checkout url to the GNT
	/// </summary>
	public static class CheckOutConstants
	{
		/// <summary>
		/// Every tracking event is identified by its EVENT_ID, so the ids must stay unique across
		/// these classes.
		/// </summary>
		public const int EVENT_ID = 79;
		/// <summary>
		/// Mapping version 2 is repeated for most events. Change it per event only together with
		/// the receiving mapping.
		/// </summary>
		public const int MAPPING_VERSION = 2;
	}

	/// <summary>
	/// Constants used explicitly for tracking ClientLoad, the Client Device will send through TRACKING_SERVER_URL_PREFIX and /st/clientload.html to the GNT
	/// </summary>
	public static class ClientLoadConstants
	{
		public const int EVENT_ID = 30;
		public const int MAPPING_VERSION = 2;
	}

	/// <summary>
	/// Constants used explicitly for tracking connection event ID 2, the Client Device will send through TRACKING_SERVER_URL_PREFIX and /st/connection.html to the GNT
	/// </summary>
	public static class ConnectionConstants
	{
		public const int EVENT_ID = 2;
		public const int MAPPING_VERSION = 2;
	}
	/// <summary>
	/// Constants used explicitly for tracking desktop device information event ID 86, the Client Device will send through TRACKING_SERVER_URL_PREFIX and /st/desktopdeviceinformation.html
	/// </summary>
	public static class DesktopDeviceInformationConstants
	{
		public const int EVENT_ID = 86;
		public const int MAPPING_VERSION = 2;
	}

	/// <summary>
	/// Constants used explicitly for tracking first instance event ID 4, the Client Device will send through TRACKING_SERVER_URL_PREFIX and /st/firstinstance.html to the GNT
	/// </summary>
	public static class FirstInstanceConstants
	{
		public const int EVENT_ID = 4;
		public const int MAPPING_VERSION = 2;
	}
	/// <summary>
	/// Constants used explicitly for tracking GamePaymentshopClick event ID 67, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX_GAME_PAYMENTSHOP and  custom url to the GNT
	/// </summary>
	public static class GamePaymentshopClickConstants
	{
		public const int EVENT_ID = 67;
		public const int MAPPING_VERSION = 2;
	}

	/// <summary>
	/// Constants used explicitly for tracking impressions event ID 8, the Client Device will send through TRACKING_SERVER_URL_PREFIX and /st/impression.html to the GNT
	/// </summary>
	public static class ImpressionConstants
	{
		public const int EVENT_ID = 8;
		public const int MAPPING_VERSION = 2;
	}

	/// <summary>
	/// Constants used explicitely for tracking in-game performance event ID 94, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX and custom ingame performance url to the GNT
	/// </summary>
	public static class InGamePerformanceConstants
	{
		/// <summary>
		/// No MAPPING_VERSION is defined for this event, unlike most others.
		/// </summary>
		public const int EVENT_ID = 94;
	}
	/// <summary>
	/// Constants used explicitly for tracking interaction event ID 100, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX and custom interaction url to the GNT
	/// </summary>
	public static class InteractionConstants
	{
		/// <summary>
		/// No MAPPING_VERSION is defined here either.
		/// </summary>
		public const int EVENT_ID = 100;
	}

        /// <summary>
        /// Constants used explicitly for tracking asset loading speed event ID 92, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX and custom assetloadingspeed url to the GNT
        /// </summary>
        public static class AssetLoadingSpeedConstants
	{
		public const int EVENT_ID = 92;
                public const int MAPPING_VERSION = 2;
	}

        /// <summary>
        /// Constants used explicitly for tracking feedback received in-game by the players. Event ID 123, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX and feedback url to the GNT
        /// </summary>
        public static class FeedbackConstants
	{
		public const int EVENT_ID = 123;
                public const int MAPPING_VERSION = 2;
        }

	/// <summary>
        /// Constants used explicitly for tracking client funnel events. Event ID 142
        /// </summary>
	public static class ClientFunnelConstants
	{
		/// <summary>
		/// Only an EVENT_ID is defined.
		/// </summary>
		public const int EVENT_ID = 142;
	}

	#endregion

	#region Facebook

	/// <summary>
	/// Constants used explicitly for tracking facebook connection and login event ID 98 with source 5, the Client Device will send through custom TRACKING_SERVER_URL_PREFIX and custom fb_connection_login url to the GNT
	/// </summary>
	public static class FacebookConnectionConstants
	{
		/// <summary>
		/// Only an EVENT_ID is defined.
		/// </summary>
		public const int EVENT_ID = 98;
	}

	#endregion

	/// <summary>
	/// UNKNOWN is 0, the default for a device that is not classified.
	/// </summary>
	public enum DeviceType
	{
		UNKNOWN,
		DESKTOP,
		IPAD,
		IPOD,
		IPHONE,
		ANDROID_PHONE,
		WINDOWS_PHONE,
		ANDROID_TABLET,
		WINDOWS_TABLET,
		AMAZON_DEVICE,
		APPLE_TV
	}

	/// <summary>
	/// The order from LOW to HIGH gives increasing underlying values, 0 to 2.
	/// </summary>
	public enum DevicePerformanceCategory
	{
		// play space uses these values to scale the assets loaded!
		LOW,
		MEDIUM,
		HIGH
	}

}
