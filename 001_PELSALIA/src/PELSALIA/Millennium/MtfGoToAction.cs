/*
 * Go-to handler that switches to the world map and centres it on the spaceport coordinates at
 * index 0. It then opens that spaceport by emulating a click on the object found there. Unlike the
 * kill handler, the target is not the player's own base, and the scheduled event is not read.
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
    public class MtfGoToAction : ScheduledEventGoToAction
    {
        public override void GoToAction(ScheduledEvent scheduledEvent)
        {
            // on MTF event - go to WM
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToWorldMap));

            // navigate WM to the origin center
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            // Index 0 is passed as is; WorldMapSystem decides which spaceport it selects.
            WorldMapCoordinates originCenter = worldMapSystem.GetSpaceportCoordinatesAt(0);
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(originCenter));

            // Open the origin center screen - by emulating click
            WorldMapObject worldMapObject = worldMapSystem.GetObjectAt(originCenter);
            EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(worldMapObject, WorldMapObjectType.Spaceport, originCenter));
        }
    }
}
