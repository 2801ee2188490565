/*
 * Carries the world map objects returned by a query, together with a separate list of the ids of
 * objects under attack.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Events
{
	public class ServerWorldMapObjectQueryEvent : GameEvent
	{
		public List<WorldMapObject> WorldMapObjects { get; set; }
		public List<long> WorldMapObjectsUnderAttackIds { get; set; }
		
		/// <summary>
		/// Both list references are stored as given, and nothing checks that each under-attack id
		/// matches one of the objects.
		/// </summary>
		public ServerWorldMapObjectQueryEvent Set(List<WorldMapObject> worldMapObjects, List<long> worldMapObjectsUnderAttackIds)
		{
			WorldMapObjects = worldMapObjects;
			WorldMapObjectsUnderAttackIds = worldMapObjectsUnderAttackIds;

			return this;
		}
	}
}
