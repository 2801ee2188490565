/*
 * Registers tracker references from each march to the players, alliance and target world-map
 * object it involves, and re-broadcasts those marches when the tracked entities change.
 * MarchesUpdatedEvent adds references for updated marches and removes those of removed marches,
 * keyed by march id. OnTrackedUpdate turns the march ids it receives back into a synthetic
 * MarchesUpdatedEvent with reason Unknown. That event matches no reason case in
 * MarchNotificationHelper's switches and reaches this class's own handler again.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MarchReferenceHelper : MonoBehaviour, ITrackerUpdateHandler {

        MarchSystem _marchSystem;
        TrackerSystem _trackerSystem;

        void Start() {
            _marchSystem = Systems.Get<MarchSystem>();
            _trackerSystem = Systems.Get<TrackerSystem>();
            this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
        }

        void OnDestroy() {
            this.Listeners().RemoveAll();
        }

        void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData) {
            for (int i = 0; i < eventData.UpdatedMarches.Count; i++) {
                March march = eventData.UpdatedMarches[i].March;
                
                // The march id is the reference key, so OnTrackedUpdate receives march ids; the
                // owner, target player, alliance and target object are all tracked.
                _trackerSystem.AddReference<Com.Elroria.Millennium.Protobuf.Player.Player>(march.MarchData.PlayerId, this, march.MarchData.Id);
                _trackerSystem.AddReference<Com.Elroria.Millennium.Protobuf.Player.Player>(march.TargetPlayerId, this, march.MarchData.Id);
                _trackerSystem.AddReference<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>(march.AllianceId, this, march.MarchData.Id);
                _trackerSystem.AddReference<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>(march.TargetWorldMapObjectId, this, march.MarchData.Id);
            }

            for (int i = 0; i < eventData.RemovedMarches.Count; i++) {
                // Removed marches are read from the OldMarches snapshot; a null entry leaves its
                // references in place.
                var oldMarch = eventData.OldMarches[eventData.RemovedMarches[i].MarchId];
                if (oldMarch != null) {
                    _trackerSystem.RemoveReference<Com.Elroria.Millennium.Protobuf.Player.Player>(oldMarch.MarchData.PlayerId, this, oldMarch.MarchData.Id);
                    _trackerSystem.RemoveReference<Com.Elroria.Millennium.Protobuf.Player.Player>(oldMarch.TargetPlayerId, this, oldMarch.MarchData.Id);
                    _trackerSystem.RemoveReference<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>(oldMarch.AllianceId, this, oldMarch.MarchData.Id);
                    _trackerSystem.RemoveReference<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>(oldMarch.TargetWorldMapObjectId, this, oldMarch.MarchData.Id);
                }
            }
        }

        public void OnTrackedUpdate(IEnumerable<long> references) {
            // The last argument initializes PlayerMarchesUpdated to false; the loop ORs in
            // IsPlayerMarch for each found march.
            MarchesUpdatedEvent eventData = new MarchesUpdatedEvent().Set(new List<UpdatedMarch>(), new List<RemovedMarch>(), new Dictionary<long, March>(), false);

            foreach (long marchId in references) {
                March march = _marchSystem.GetMarch(marchId);

                if (march != null) {
                    eventData.UpdatedMarches.Add(new UpdatedMarch {
                        March = march,
                        Reason = MarchUpdateReason.Unknown
                    });
                    // Old and current entries are the same object, so listeners comparing them see
                    // no change.
                    eventData.OldMarches[marchId] = march;
                    eventData.PlayerMarchesUpdated |= _marchSystem.IsPlayerMarch(march);
                }
            }

            // If none of the referenced marches still exists, no event is sent.
            if (eventData.UpdatedMarches.Count > 0) {
                EventsManager.SendEvent(eventData);
            }
        }
    }
}
