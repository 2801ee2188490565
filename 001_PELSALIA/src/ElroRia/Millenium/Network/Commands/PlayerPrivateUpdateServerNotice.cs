/*
 * Spreads a player-private update over the client as a series of events. The order is players,
 * then per-base units, traps, stats and teleport state, then marches, player stats, inventory and
 * profile fields, then alliances, and last a check for a newly accepted alliance application. Each
 * section runs only when its part of the notice is present, so a notice may carry any subset of
 * them.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Player;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.Network.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Shared;
using ProtoAlliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance;

namespace ElroRia.Millenium.Network.Commands
{
    public class PlayerPrivateUpdateServerNotice : ServerNotice<PlayerPrivateUpdateNotice>
    {
        /// <summary>
        /// Player data given at construction. Only its HospitalTask is read, and only when the
        /// current base's hospitalized units are sent.
        /// </summary>
        private     PlayerData      _playerProfile;

        public PlayerPrivateUpdateServerNotice( PlayerData playerProfile) : base(66)
        {
            _playerProfile = playerProfile;
        }

        public override void ProcessNotice(PlayerPrivateUpdateNotice response)
        {
            EventsManager.SendEvent( new ServerPlayersUpdateEvent().Set( response.Players ) );
            
            // Base
            if (response.PlayerBaseData != null)
            {
                // Only the base whose id matches the account's current base gets its units, traps
                // and stats refreshed. Every other base in the list still has its teleport state
                // reported.
                long baseId = Systems.Get<AccountSystem>().BaseId;
                for (int index = 0; index < response.PlayerBaseData.Count; index++)
                {
                    PlayerBasePrivateNoticeData playerBaseData = response.PlayerBaseData[index];
                    if (playerBaseData.BaseId == baseId)
                    {
                        SendBaseUpdatedEvents( playerBaseData );
                    }

                    //Teleport information
                    TeleportInformation teleportInformation = playerBaseData.TeleportInformation;
                    if (teleportInformation != null)
                    {
                        // The event fires whenever teleport information is present. The flag tells
                        // listeners whether the teleport has reached Finished or is still in
                        // progress.
                        bool teleportCompleted = teleportInformation.TeleportStatus == TeleportStatus.Finished;
                        EventsManager.SendEvent( new ServerTeleportedPlayerBaseEvent().Set( response.PlayerBaseData[index].Base, teleportInformation, teleportCompleted ) );
                    }
                }
            }
            
            // Marches
            if(Systems.Get<MarchSystem>()) 
            {
                // Sent only when the march system exists. The updated and removed lists are
                // forwarded as given.
                EventsManager.SendEvent( new ServerUpdateMarchesNoticeEvent().Set( response.UpdatedMarch, response.RemovedMarch ) );
            }

            // Stats
            if( response.PlayerPrivateData != null ) 
            {
                // These are player-wide stats, separate from the per-base stats sent in
                // SendBaseUpdatedEvents.
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.PlayerPrivateData.StatList.ToValueStatList()));

                if(response.PlayerPrivateData.Inventory != null)
                {
                    EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.PlayerPrivateData.Inventory.InventoryList));
                }

                // A null or empty email or name means no change, so no event is sent for it.
                if (string.IsNullOrEmpty(response.PlayerPrivateData.PlayerEmail) == false)
                {
                    // Deprecated, used by profile scene
                    EventsManager.SendEvent(new ServerPlayerPrivateUpdateNoticeEmailUpdatedEvent(response.PlayerPrivateData.PlayerEmail));
                }

                if (string.IsNullOrEmpty(response.PlayerPrivateData.PlayerName) == false)
                {
                    // Deprecated, used by profile scene
                    EventsManager.SendEvent(new ServerPlayerPrivateUpdateNoticeNameUpdatedEvent().Set(response.PlayerPrivateData.PlayerName));
                }                
            }
            
            // Alliances
            if( response.Alliances != null ) 
            {
                EventsManager.SendEvent( new ServerAlliancesUpdateEvent().Set( response.Alliances ) );
            }

            // Handling alliance accepted case
            if (response.Alliances != null && response.PlayerPrivateData != null && response.PlayerPrivateData.PlayerAllianceRankWodId > 0)
            {                      
                // This block runs only when the notice carries alliances, private data and a
                // positive alliance rank id. With a rank id of 0 it is skipped.
                Player playerData = FindPlayerDataOfCurrentPlayer(response);
                if (playerData != null)
                {
                    // For example, if the current player id 7 is found in Players with AllianceId
                    // 3, then the entry with id 3 in Alliances is used. If either lookup fails, no
                    // alliance event is sent.
                    ProtoAlliance playerAlliance = FindOurAllianceInResponse(response, playerData);
                    if (playerAlliance != null)
                    {
                        // The accepted event fires only while the client has no alliance yet. A
                        // later notice sends just the alliance update.
                        if (Systems.Get<ElroRia.Millenium.Alliance.AllianceSystem>().PlayerAlliance == null)
                        {
                            EventsManager.SendEvent(new ServerAllianceApplicationWasAccepted().Set(playerAlliance, response.PlayerPrivateData.PlayerAllianceRankWodId, response.PlayerPrivateData.StatList.ToValueStatList()));
                        }

                        EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(playerAlliance));
                    }
                }
            }
        }

        /// <summary>
        /// The units and traps lists are flagged as complete.
        /// </summary>
        private void SendBaseUpdatedEvents(PlayerBasePrivateNoticeData playerBaseData)
        {
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(playerBaseData.UnitsList, ServerListCompleteState.ListIsComplete));
            EventsManager.SendEvent(new ServerHospitalizedUnitsUpdatedEvent().Set(playerBaseData.HospitalizedUnitsList, _playerProfile.HospitalTask));
            EventsManager.SendEvent(new ServerTrapsUpdatedEvent().Set(playerBaseData.TrapsList, ServerListCompleteState.ListIsComplete));
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(playerBaseData.StatList.ToValueStatList()));
        }

        /// <summary>
        /// Returns the first alliance whose id equals the player's AllianceId, or null when none
        /// matches.
        /// </summary>
        private static ProtoAlliance FindOurAllianceInResponse(PlayerPrivateUpdateNotice response, Player playerData)
        {
            for (int index = 0; index < response.Alliances.Count; index++)
            {
                ProtoAlliance alliance = response.Alliances[index];
                if (alliance.AllianceId == playerData.AllianceId)
                {
                    return alliance;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first entry in Players whose id equals the logged-in account's player id, or
        /// null if the notice omits the current player.
        /// </summary>
        private static Player FindPlayerDataOfCurrentPlayer(PlayerPrivateUpdateNotice response)
        {
            long curPlayerId = Systems.Get<AccountSystem>().PlayerId;

            for (int index = 0; index < response.Players.Count; index++)
            {
                Player player = response.Players[index];
                if (player.Id == curPlayerId)
                {
                    return player;
                }
            }

            return null;
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
