/*
 * Fakes a server world-map update that places a spaceport for the tutorial, then finishes at once.
 * Begin builds a list of WorldMapObject entries in region 0 that all share the configured Id and
 * WodId: one at the centre tile and nine more covering the 3x3 block around it. The list goes out
 * in a ServerRegionSegmentUpdatedEvent.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ActivateSpaceport")]
    public class ActivateSpaceportTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private SerializableTilePosition SpaceportCenterTile;
        [SerializeField] private WodIdAsset SpaceportId;
        [SerializeField] private WodIdAsset SpaceportWodId;

        public override void Begin()
        {
            var objects = new List<WorldMapObject>() {
                new WorldMapObject                    {
                    Id = SpaceportId.Id,
                    Position = new WorldMapPosition {
                        RegionId = 0, TilePosition = new TilePosition() {
                            X = SpaceportCenterTile.X,
                            Y = SpaceportCenterTile.Y
                        }
                    },
                    WodId = SpaceportWodId.Id}
            };

            // Bounds of the 3x3 block. With centre (5, 7) the loops visit x 4..6 and y 6..8, so
            // the centre tile is added a second time and the list ends with ten objects.
            int xStart = SpaceportCenterTile.X - 1;
            int yStart = SpaceportCenterTile.Y - 1;
            int xEnd   = SpaceportCenterTile.X + 1;
            int yEnd   = SpaceportCenterTile.Y + 1;

            for (var x = xStart; x <= xEnd; x++)
            {
                for (var y = yStart; y <= yEnd; y++)
                {
                    objects.Add(new WorldMapObject
                    {
                        Id = SpaceportId.Id,
                        Position = new WorldMapPosition
                        {
                            RegionId = 0, TilePosition = new TilePosition()
                            {
                                X = x,
                                Y = y
                            }
                        },
                        WodId = SpaceportWodId.Id
                    });
                }
            }

            // The Rect origin is the centre tile, not the block corner, and the segment sent has a
            // fixed size of 10 by 10.
            var bounds = new Rect(SpaceportCenterTile.X, SpaceportCenterTile.Y, 10, 10);
            EventsManager.SendEvent(new ServerRegionSegmentUpdatedEvent().Set(0, bounds, objects));
            End();
        }
    }
}
