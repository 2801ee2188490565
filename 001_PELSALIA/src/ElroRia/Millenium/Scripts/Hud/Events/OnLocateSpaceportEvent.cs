/*
 * Game event holding a world map tile number. Set stores it and returns the same instance for
 * chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Hud.Events
{
	public class OnLocateSpaceportEvent : GameEvent
	{
		public int WorldMapTile { get; private set; }
		public OnLocateSpaceportEvent Set(int worldMapTile)
		{
			this.WorldMapTile = worldMapTile;
			return this;
		}
	}
}
