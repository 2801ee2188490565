/*
 * Turns an interest-area update from the server into client-side world map changes and events.
 * Players and alliances are broadcast first, then world map objects are added, updated or removed,
 * and the march lists are sent last. Nothing at all happens unless the world map system is
 * available.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Millenium.Network.Commands
{
    public class InterestAreaUpdateServerNotice : ServerNotice<InterestAreaUpdateNotice>
    {
        public InterestAreaUpdateServerNotice() : base(48)
        {
        }

        public override void ProcessNotice(InterestAreaUpdateNotice response)
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();
            if (worldMapSystem)
            {
                EventsManager.SendEvent( new ServerPlayersUpdateEvent().Set( response.Players ) );
                EventsManager.SendEvent( new ServerAlliancesUpdateEvent().Set( response.Alliances ) );
                worldMapSystem.UpdateObjects( response.AddedOrUpdatedWorldMapObject, response.RemovedWorldMapObject );
                
                // Every added or updated march is wrapped with the Arrived reason, whatever its
                // actual state. Removed marches are passed on unchanged.
                List<UpdatedMarch> updatedMarch = new List <UpdatedMarch>();
                for( int index = 0; index < response.AddedOrUpdatedMarch.Count; index++ ) 
                {
                    updatedMarch.Add( new UpdatedMarch { March =  response.AddedOrUpdatedMarch[index], Reason = MarchUpdateReason.Arrived } );   
                }
                
                EventsManager.SendEvent( new ServerUpdateMarchesNoticeEvent().Set( updatedMarch, response.RemovedMarch ) );
            }
        }

        public override void ProcessMockResponse()
        {

        }
    }
}
