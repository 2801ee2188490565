/*
 * Switches between battle and peace music based on marches that involve the local player. Each
 * MarchesUpdatedEvent adds qualifying march ids to a set and removes the ids of removed marches. A
 * ChangeMusicTrackEvent is sent only when the set goes from empty to non-empty or back, which a
 * flag tracks.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MarchAudioHelper : MonoBehaviour
    {
        private MarchSystem _marchSystem;

        /// <summary>
        /// An id stays in the set until a removal for it arrives. An update after which the march
        /// no longer qualifies does not take its id out.
        /// </summary>
        private HashSet<long> _tensionTriggerMarches = new HashSet<long>();
        private bool _playingTensionMusic = false;

        private void Awake()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            this.Listeners().Add<MarchesUpdatedEvent>((eventData) => OnMarchesUpdatedEvent(eventData));
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private long GetPlayerId()
        {
            return Systems.Get<AccountSystem>().PlayerId;
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            for (int i = 0; i < eventData.UpdatedMarches.Count; i++)
            {
                March march = eventData.UpdatedMarches[i].March;
                
                bool playerIsTarget = (march.TargetPlayerId == GetPlayerId());
                bool playerIsOrigin = (march.MarchData.PlayerId == GetPlayerId());

                if (_marchSystem.IsMarchAggressive(march) && (playerIsTarget || playerIsOrigin))
                {
                    _tensionTriggerMarches.Add(march.MarchData.Id);
                }
                else if (((march.MarchData.Type == MarchType.AllianceDomination) && playerIsOrigin) || ((march.MarchData.Type == MarchType.AllianceTempleWar) && playerIsOrigin))
                {
                    // Alliance domination and temple war marches count only when the player sent
                    // them, whether or not they are aggressive.
                    _tensionTriggerMarches.Add(march.MarchData.Id);
                }
            }

            for (int i = 0; i < eventData.RemovedMarches.Count; i++)
            {
                // Removals run after additions, so a march listed in both ends up out of the set.
                _tensionTriggerMarches.Remove(eventData.RemovedMarches[i].MarchId);
            }

            // Example: the set holds one id and battle music is playing. A new qualifying march
            // makes two ids and sends nothing. Removing both empties the set and sends peace.
            if (_tensionTriggerMarches.Count > 0 && _playingTensionMusic == false)
            {
                // Send music event
                EventsManager.SendEvent(new ChangeMusicTrackEvent() { Track = MusicTrack.Battle, Initiator = _marchSystem });
                _playingTensionMusic = true;
            }
            else if (_tensionTriggerMarches.Count == 0 && _playingTensionMusic)
            {
                // End music event
                EventsManager.SendEvent(new ChangeMusicTrackEvent() { Track = MusicTrack.Peace, Initiator = _marchSystem });
                _playingTensionMusic = false;
            }
        }
    }
}
