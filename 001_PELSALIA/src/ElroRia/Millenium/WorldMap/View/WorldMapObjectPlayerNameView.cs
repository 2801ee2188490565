/*
 * Shows a player's name above a world-map object. SetupInfo works out the map coordinates under
 * the object, asks for the owner's attribution there and opens a display keyed by the owner id as
 * text. OnDisable hides that display by the same key.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
	public class WorldMapObjectPlayerNameView : MonoBehaviour
	{
		private WorldMapSystem _worldMapSystem;
		private string _playerName = string.Empty;
		/// <summary>
		/// Stays -1 until SetupInfo runs, so OnDisable only hides a display that was opened.
		/// </summary>
		private long _ownerId = -1;

		public void SetupInfo(WorldMapObject worldMapObject)
		{
			if (worldMapObject != null && worldMapObject.PlayerBaseData != null)
			{
				SetupInfo(worldMapObject.PlayerBaseData.OwnerId);
			}
		}

		public void SetupInfo(long ownerId)
		{
			_ownerId = ownerId;
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			// Uses the x and z of the world position, as the map lies in that plane.
			WorldMapCoordinates worldMapCoordinates = _worldMapSystem.GetCoordinatesFromGlobalPosition(transform.position.x, transform.position.z);
			Attribution attribution = Systems.Get<WorldMapSystem>().WorldMapHelper.GetAttribution(ownerId, worldMapCoordinates);

			string name = Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(ownerId, true);
			_playerName = name;
			
			_worldMapSystem.DisplayManager.ShowDisplay(_playerName, ownerId.ToString(), attribution, transform.position);
		}

		private long GetSavedLong(string key)
		{
			long timestamp = 0L;
			Systems.Get<ISave>().Load(key, ref timestamp);

			return timestamp;
		}

		private void OnDisable()
		{
			if (_ownerId != -1)
				_worldMapSystem.DisplayManager.HideDisplay(_ownerId.ToString(), transform.position);
		}
	}
}
