/*
 * Teleport cheat command that picks a random point inside an editable rectangle in region 0 and
 * sends it with the configured WodId. Each coordinate is drawn with Unity's float Random.Range
 * between the rectangle's minimum and minimum plus size. For example, x = 10 and width = 20 gives
 * an X between 10 and 30. The string setters let UI fields edit the rectangle, and input that
 * fails to parse leaves the field unchanged.
 */
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium 
{
	public class ScriptableTeleportPlayerBaseCommand : ScriptableCommand 
	{
		public Rect BoundsRect;
		public WodIdAsset WodId;

		public override IClientServerCommand GetCommand()
		{
			// A new position is drawn on every GetCommand call, so repeated sends land on
			// different tiles.
			WorldMapCoordinates coordinates = new WorldMapCoordinates(0, Random.Range(BoundsRect.x, BoundsRect.x + BoundsRect.width), Random.Range(BoundsRect.y, BoundsRect.y + BoundsRect.height));
			return new TeleportPlayerBaseCommand(WodId.Id, coordinates);
		}

        public void SetX(string value)
        {
            if (float.TryParse(value, out float result))
            {
                BoundsRect.x = result;
            }
        }
        public void SetY(string value)
        {
            if (float.TryParse(value, out float result))
            {
                BoundsRect.y = result;
            }
        }
        public void SetWidth(string value)
        {
            if (float.TryParse(value, out float result))
            {
                BoundsRect.width = result;
            }
        }
        public void SetHeigth(string value)
        {
            if (float.TryParse(value, out float result))
            {
                BoundsRect.height = result;
            }
        }

    }
}
