/*
 * Builds a region segment query for a 20 by 20 tile box around a position entered through UI text
 * fields. SetRegion, SetX and SetY each parse their field. When the text is not an integer, they
 * keep the old value.
 */
namespace PELSALIA.Millennium
{
    using Com.Elroria.Millennium.Protobuf.Worldmap;

    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using WorldMap;
    using UnityEngine.UI;

    public class ScriptableRegionSegmentQueryCommand : ScriptableCommand
    {
        public WorldMapPosition WorldmapPositionToAttack = new WorldMapPosition()
        {
            TilePosition = new TilePosition(),
        };

        override public IClientServerCommand GetCommand()
        {
            const int RangeX = 10 ;
            const int RangeY = 10 ;
            
            // Centers the box on the position. For position (50, 30) the corner is (40, 20) and
            // the rect reaches (60, 40).
            var topLeft = new Vector2(
                this.WorldmapPositionToAttack.TilePosition.X - RangeX,
                this.WorldmapPositionToAttack.TilePosition.Y - RangeY);

            var bounds = new Rect(topLeft.x, topLeft.y, RangeX * 2 , RangeY * 2 );

            return new RegionSegmentQueryCommand(this.WorldmapPositionToAttack.RegionId, bounds);
        }

        public void SetRegion(UnityEngine.UI.Text value)
        {
            if (int.TryParse(value.text, out var ret))
            {
                this.WorldmapPositionToAttack.RegionId = ret;
            }
        }
        public void SetX(UnityEngine.UI.Text value)
        {
            if (int.TryParse(value.text, out var ret))
            {
                this.WorldmapPositionToAttack.TilePosition.X = ret;
            }
        }
        public void SetY(UnityEngine.UI.Text value)
        {
            if (int.TryParse(value.text, out var ret))
            {
                this.WorldmapPositionToAttack.TilePosition.Y = ret;
            }
        }
    }
}
