/*
 * Sets up logging when the system wakes, then, after waking, subscribes to downloaded balancing
 * configs and starts an asynchronous load of the Affixes asset. Each downloaded config overwrites
 * BalancingVersion with its version. The loaded asset replaces the serialized _affixes field only
 * when its promise resolves, so Affixes can return the serialized value until then. The rating and
 * store methods fill a URL format with the app identifier and open it, while low ratings open an
 * in-game feedback dialog instead. Both build-time callbacks report success with no checks.
 */
using PELSALIA.Millennium;
using Core.Logging;
using ElroRia.Millenium.Balancing;
using PELSALIA.Millennium.ScriptableTypes;
using ElroRia.Moonshots.Shared;
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Logger = ElroRia.Moonshots.Shared.Logger;

namespace ElroRia.Millenium.Commons
{
	public class MillenniumSystem : MonoBehaviour, ISystem, IPrepareAssetCallbackReceiver, IPrebuildCallbackReceiver, IAffixesHolder, INotificationsHolder
	{
		private const string IOS_APP_ID = "<IOS_APP_ID>";

		[SerializeField]
		public string ProtobufVersion;

		[SerializeField]
		public string BalancingVersion;

		[SerializeField]
		private string _protobufVersionPropertyName = "MILLENNIUM_PROTO_VERSION";

		[SerializeField]
		private AssetReference _affixesReference;

		/// <summary>
		/// Replaced when the load started in PostAwakeSystem resolves; readers before that get the
		/// serialized value, which may be null.
		/// </summary>
		[SerializeField]
		private Affixes _affixes;

		[SerializeField]
		private NotificationsHolder _notificationsHolder;

		[SerializeField]
		private string _googlePlayStore = "market://details?id={0}";

		[SerializeField]
		private string _appStore = "itms-apps://itunes.apple.com/app/{0}";

		public Affixes Affixes
		{
			get
			{
				return _affixes;
			}
		}

		public NotificationsHolder Notifications
		{
			get
			{
				return _notificationsHolder;
			}
		}

		public void AwakeSystem()
		{
			Logger.SetLoggerImplementation(new GGLogWrapper());
		}

		/// <summary>
		/// The compiler drops calls unless FORCE_LOGS is defined; when a call is kept, it installs
		/// a Unity log output with the given pattern.
		/// </summary>
		[Conditional("FORCE_LOGS")]
		private void AddCoreLogger()
		{
			LoggingModuleInstaller.Instance.AddUnity("%logger - %message").Install();
		}

		public void PostAwakeSystem()
		{
			Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);
			Systems.Get<AssetBundlesSystem>().LoadAssetAsync<Affixes>(_affixesReference).Then(delegate(Affixes result)
			{
				_affixes = result;
			});
		}

		/// <summary>
		/// A call is kept if any one of these symbols is defined; each label sends one device
		/// property to the debug tools under Application/DeviceInfo.
		/// </summary>
		[Conditional("DEBUG")]
		[Conditional("DEVELOPMENT_BUILD")]
		[Conditional("FORCE_DEBUG_TOOLS")]
		[Conditional("UNITY_EDITOR")]
		private static void DebugInfo()
		{
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/Tier", Graphics.activeTier.ToString()));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/Model", SystemInfo.deviceModel));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/UUID", SystemInfo.deviceUniqueIdentifier));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/GraphicName", SystemInfo.graphicsDeviceName));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/OS", SystemInfo.operatingSystem));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/Processor", SystemInfo.processorType));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/GMemorySize", SystemInfo.graphicsMemorySize.ToString()));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/GMultiThread", SystemInfo.graphicsMultiThreaded.ToString()));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/ProcessorCount", SystemInfo.processorCount.ToString()));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/MaxTextureSize", SystemInfo.maxTextureSize.ToString()));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/MemorySize", SystemInfo.systemMemorySize.ToString()));
			EventsManager.SendEvent(new AddDebugToolsLabel("Application/DeviceInfo/ScreenH-W-dpi", $"{Screen.height} {Screen.width} {Screen.dpi}"));
		}

		private void SetGameConfig(GameConfigScriptable gameConfig)
		{
			BalancingVersion = gameConfig.Version;
		}

		public bool OnPrebuild()
		{
			return true;
		}

		public bool OnPrepareAsset()
		{
			return true;
		}

		/// <summary>
		/// Ratings above 3 (4 or 5) open the store page, while 3 or below raise
		/// ShowRateUsFeedbackDialogEvent with a null payload.
		/// </summary>
		public void OpenNativeRatingStore(int selectedStars)
		{
			if (selectedStars > 3)
			{
				string url = string.Format(_googlePlayStore, Application.identifier);
				Application.OpenURL(url);
			}
			else
			{
				EventsManager.SendEvent<ShowRateUsFeedbackDialogEvent>(null);
			}
		}

		public void OpenNativeStore()
		{
			string url = string.Format(_googlePlayStore, Application.identifier);
			Application.OpenURL(url);
		}
	}
}
