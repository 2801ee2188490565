/*
 * Debug world map scene flow that loads saved credentials, starts the core network system once
 * modularity is ready, and then exposes debug actions as server cheat commands. Awake defers
 * StartFlow through a ready callback when modularity is not yet initialized. StartFlow sets
 * ShowRegisterButton only after the network initialize promise resolves, and failures are logged
 * by HandleException. The placement methods send set or get commands built from the
 * _basePlacementObj field, which isValid overwrites with its argument. An immediate-mode GUI
 * button sends a region debug request.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Network.Commands.Cheats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Flow
{
	public class WorldmapDebugFlow : MoonshotsMonoBehaviour
	{
		#region Private fields
		
		[SerializeField][NotNull]
		private WorldMapObjectColorConfig _worldmapColorConfig;
		
		[SerializeField] [NotNull]
		private RegionData _regionData;

		[SerializeField] [NotNull]
		private BasePlacementCheatScriptableObject _basePlacementObj;

		[SerializeField][NotNull]
		private SavedCredentials _credentials;
		
		[SerializeField]
		[NotNull]
		private WorldmapObjectsMetaData _worldmapMetadata;

		private CoreNetworkSystem _networkSystem;
		#endregion

		public bool ShowRegisterButton { get; set; }

		#region Private methods

		/// <summary>
		/// Credentials are loaded before anything else and are saved again in OnDestroy, so edits
		/// made during the session persist.
		/// </summary>
		private void Awake()
		{
			_credentials.Load();
			ShowRegisterButton = false;
			_networkSystem = Systems.Get<CoreNetworkSystem>();
			
			// Either path reaches StartFlow exactly once, so network setup never runs before
			// modularity is ready.
			if (!Core.Modularity.Initialized)
			{
				Core.Modularity.AddOnReadyCallback(StartFlow);
			}
			else
			{
				StartFlow();
			}
		}

		private void OnDestroy()
		{
			_credentials.Save();
		}

		private void StartFlow()
		{
			StartClientServerCommunication()
				.Then(FinishInitialization, HandleException);
		}

		private void FinishInitialization()
		{
			ShowRegisterButton = true;
		}

		private IPromise StartClientServerCommunication()
		{
			return _networkSystem.Initialize();
		}

		private void DebugRegion0()
		{
			// The region id is fixed at 0, and the region data, color config and metadata assets
			// are passed through unchanged.
			_networkSystem.SendCommand(new DebugRegionCommand(0, _regionData, _worldmapColorConfig, _worldmapMetadata));
		} 
		
		/// <summary>
		/// Validates and sends the Base Placement Parameters and Rules
		/// </summary>
		/// <param name="basePlacementObj"></param>
		private void SendPlacementConfigs(BasePlacementCheatScriptableObject basePlacementObj)
		{
			// The validation code is only logged here, and the two set commands are sent whatever
			// the result, rules first and then parameters.
			int _success = isValid(basePlacementObj);
			Debug.Log("IsValid: " + _success);
			SendSetRulesCommand();
			SendSetParametersCommand();
		}

		/// <summary>
		/// Requests the parameters and Rules from Server
		/// </summary>
		private void GetPlacementConfigs()
		{
			SendGetRulesCommand();
			SendGetParametersCommand();
		}

		/// <summary>
		/// Simple Parameters Setter on Server
		/// </summary>
		public void SendSetParametersCommand()
		{
			_networkSystem.SendCommand(new SetBasePlacementParametersCheatCommand(_basePlacementObj));
		}
		
		/// <summary>
		/// Simple Rule Setter on Server
		/// </summary>
		public void SendSetRulesCommand()
		{
			_networkSystem.SendCommand(new SetBasePlacementRulesCheatCommand(_basePlacementObj));
		}
		
		/// <summary>
		/// Simple Parameters Getter from Server
		/// </summary>
		public void SendGetParametersCommand()
		{
			_networkSystem.SendCommand(new GetBasePlacementParametersCheatCommand(_basePlacementObj));
		}
		
		/// <summary>
		/// Simple Rule Getter from Server
		/// </summary>
		public void SendGetRulesCommand()
		{
			_networkSystem.SendCommand(new GetBasePlacementRulesCheatCommand(_basePlacementObj));
		}

		private void HandleException(Exception ex)
		{
			Debug.LogError(ex);
		}
		#endregion

		/// <summary>
		/// Returns 0 when valid, 1 for a null object, 2 for an empty slider list and 3 when the
		/// ratios do not sum to about 1. It also stores the argument in _basePlacementObj, so later
		/// send commands use it even when it is invalid. For example, ratios 0.5, 0.3 and 0.2 sum
		/// to 1 and return 0, while 0.5 and 0.4 sum to 0.9 and return 3.
		/// </summary>
		public int isValid(BasePlacementCheatScriptableObject basePlacementObj)
		{
			_basePlacementObj = basePlacementObj;
			
			//Check if obj is null
			if (_basePlacementObj == null)
				return 1;
			//No Rules Created Case
			if (_basePlacementObj.SliderList.Count == 0)
				return 2;
			float _tempValue = 0.0f;

			foreach (var slider in _basePlacementObj.SliderList)
				_tempValue += slider.Ratio;

			//Total Percentage Case: 100% is 1f
			if (!Mathf.Approximately(_tempValue, 1f))
			{
				Debug.Log("Total != 1.0 : " + _tempValue);
				return 3;
			}

			return 0;
		}
		
		private void OnGUI()
		{
			// The 150 by 100 button sits at the top-left corner and is redrawn on every OnGUI
			// pass.
			Rect debugRequest0Rect = new Rect(0.0f, 0.0f, 150.0f, 100.0f);
			if (GUI.Button(debugRequest0Rect, "DebugRegion"))
			{
				DebugRegion0();
			}
		}
		
	}
}
