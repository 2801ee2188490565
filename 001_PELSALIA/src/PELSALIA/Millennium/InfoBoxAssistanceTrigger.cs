/*
 * Assistance trigger that opens its container when an info box spawns for a configured world map
 * object type. With attribution enabled, it also looks up the object's player id and the
 * attribution at the info box coordinates. It goes on only when that attribution equals the
 * configured one. Listeners are registered and removed through the AssistanceTrigger overrides.
 */
using ElroRia.Millenium;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[RequireComponent(typeof(EventHandler))]
	public class InfoBoxAssistanceTrigger : AssistanceTrigger
	{
		[SerializeField]
		private WorldMapObjectType _objectSelectedType;

		/// <summary>
		/// The string constants here and below must equal the names of the private fields they
		/// precede.
		/// </summary>
		public const string SHOULD_USE_ATTRIBUTION_FIELD_NAME = "_shouldUseAttribution";
		[SerializeField]
		[Tooltip("Use only when the targeted object requires attribution to distinguish")]
		private bool _shouldUseAttribution;

		public const string ATTRIBUTION_WITH_PLAYER_FIELD_NAME = "_attributionWithPlayer";
		[SerializeField]
		[Tooltip("Status of the target against the player, ignored when attribution is not checked")]
		private ElroRia.Millenium.WorldMap.Attribution _attributionWithPlayer;

		private ElroRia.Millenium.WorldMap.WorldMapSystem _worldMapSystem;
		/// <summary>
		/// Fetched from Systems on first access only, so triggers without attribution never request
		/// it.
		/// </summary>
		private ElroRia.Millenium.WorldMap.WorldMapSystem WorldMapSystem
		{
			get
			{
				if (_worldMapSystem == null)
				{
					_worldMapSystem = Systems.Get<ElroRia.Millenium.WorldMap.WorldMapSystem>();
				}
				return _worldMapSystem;
			}
		}

		protected override void AddListeners()
		{
			this.Listeners().Add<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		private void OnInfoBoxSpawnEvent(InfoBoxSpawnEvent eventData)
		{
			if (eventData.Model.WorldMapObjectType != _objectSelectedType)
			{
				return;
			}

			if (_shouldUseAttribution)
			{
				long playerId = WorldMapSystem.WorldMapHelper.GetPlayerId(eventData.Model.WorldMapObject);
				ElroRia.Millenium.WorldMap.Attribution targetAttribution = WorldMapSystem.WorldMapHelper.GetAttribution(playerId, eventData.Model.Coordinates);
				
				if (targetAttribution != _attributionWithPlayer)
				{
					return;
				}
			}

			OpenContainerAndWaitForDeath();
		}
	}
}
