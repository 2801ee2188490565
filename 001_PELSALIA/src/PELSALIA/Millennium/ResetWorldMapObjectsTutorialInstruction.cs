/*
 * Sends a region 0 segment update whose object list holds only the player base. The base is looked
 * up at PlayerBaseLocation, and the step then ends.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using WorldMapSystem = ElroRia.Millenium.WorldMap.WorldMapSystem;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ResetWorldMapObjects")]
    public class ResetWorldMapObjectsTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private SerializableTilePosition PlayerBaseLocation;

        public override void Begin()
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            var playerBase = worldMapSystem.GetWorldMapObjectByWorldMapCoordinates(new WorldMapCoordinates(0, PlayerBaseLocation.X, PlayerBaseLocation.Y));
            // The 50x50 rect starts at the base tile. For a base at (10, 20) it spans X 10 to 60
            // and Y 20 to 70, and the update lists only the base for that area.
            var changedRect = new Rect(PlayerBaseLocation.X, PlayerBaseLocation.Y, 50, 50);
            EventsManager.SendEvent<ServerRegionSegmentUpdatedEvent>(new ServerRegionSegmentUpdatedEvent().Set(0, changedRect, new List<WorldMapObject>() { playerBase }));
            End();
        }
    }
}
