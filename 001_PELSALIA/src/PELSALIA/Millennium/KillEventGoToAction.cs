/*
 * Go-to handler that sends the player to the world map and centres it on the player's own base
 * position. It then opens that spaceport by sending a click event, typed as a spaceport, for the
 * object found there. The scheduled event argument is not read.
 */
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using Com.Elroria.Millennium.Protobuf.Events;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class KillEventGoToAction : ScheduledEventGoToAction
    {
        public override void GoToAction(ScheduledEvent scheduledEvent)
        {
            // go to WM
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToWorldMap));

            // navigate WM to the player's spaceport
            WorldMapCoordinates playerSpaceportCoordinates = worldMapSystem.PlayerBasePosition;
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(playerSpaceportCoordinates));

            // Open the spaceport screen - by emulating click
            WorldMapObject worldMapObject = worldMapSystem.GetObjectAt(playerSpaceportCoordinates);
            EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(worldMapObject, WorldMapObjectType.Spaceport,
                                                                         playerSpaceportCoordinates));
        }
    }
}
