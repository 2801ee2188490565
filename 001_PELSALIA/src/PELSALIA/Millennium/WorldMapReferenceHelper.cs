/*
 * Keeps tracker references for the owners and defense data of world-map objects in loaded region
 * segments. For each added or updated object it adds a Player reference for the owner and a
 * BaseDefenseCapacity reference for the object, both tagged with the object id. For each removed
 * object it removes those references.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class WorldMapReferenceHelper : MonoBehaviour, ITrackerUpdateHandler
    {
        // Systems
        private TrackerSystem _trackerSystem;
        
        private void Start()
        {
            _trackerSystem = Systems.Get<TrackerSystem>();

            this.Listeners().Add<RegionSegmentUpdatedEvent>(OnRegionSegmentUpdatedEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }
        
        private void OnRegionSegmentUpdatedEvent(RegionSegmentUpdatedEvent eventData)
        {
            if (eventData != null)
            {
                // Ids added in this event; a removed entry with the same id is then kept, so an
                // object both removed and re-added keeps its references.
                var set = new HashSet<long>();
                for (var index = 0; index < eventData.AddedOrUpdatedObjects.Count; ++index)
                {
                    var addedOrUpdatedObject = eventData.AddedOrUpdatedObjects[index];
                    // Objects without an owner give player id 0, which is still passed to the
                    // tracker.
                    var playerId = Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerId(addedOrUpdatedObject);
                    
                    set.Add(addedOrUpdatedObject.Id);
                    _trackerSystem.AddReference<Player>(playerId, this, addedOrUpdatedObject.Id);
                    _trackerSystem.AddReference<BaseDefenseCapacity>(addedOrUpdatedObject.Id, this, addedOrUpdatedObject.Id);
                }

                for (var i = 0; i < eventData.RemovedObjects.Count; ++i)
                {
                    var removedObject = eventData.RemovedObjects[i];
                    
                    // Removal must use the same player id and object id as the AddReference call,
                    // so the owner is read from the removed object itself.
                    if (!set.Contains(removedObject.Id))
                    {
                        var playerId = Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerId(removedObject);
                        
                        _trackerSystem.RemoveReference<Player>(playerId, this, removedObject.Id);
                        _trackerSystem.RemoveReference<BaseDefenseCapacity>(removedObject.Id, this, removedObject.Id);
                    }
                }
            }
        }

        public void OnTrackedUpdate(IEnumerable<long> references)
        {
        }
    }
}
