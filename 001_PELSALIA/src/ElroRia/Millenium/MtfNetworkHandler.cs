/*
 * Turns client-side request events for season data into server commands. AddListeners registers
 * one handler per event type, and each handler sends exactly one new command. The handler keeps no
 * state of its own. Only the top-players request carries data from its event (the season id);
 * every other command is built without arguments. RemoveListeners unregisters everything that
 * AddListeners set up.
 */
using Com.Elroria.Millennium.Protobuf.Mtf;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium {
    public class MtfNetworkHandler : NetworkHandler {
        /// <summary>
        /// Each Add chains on the same listener collection, so all six registrations are undone
        /// together by RemoveAll.
        /// </summary>
        public override void AddListeners() {
            this.Listeners ()
                .Add<GetAllMtfSeasonsEvent>(OnGetAllSeasons)
                .Add<GetCurrentMtfSeasonScoreEvent>(OnGetCurrentMtfSeassonScore)
                .Add<GetCurrentPointsInMtfSeasonEvent>(OnGetCurrentPointsInSeason)
                .Add<GetCurrentMtfSeasonRankingEvent>(OnGetCurrentSeasonRanking)
                .Add<GetTopPlayersOfMtfSeasonEvent>(OnGetTopPlayersOfSeason)
                .Add<GetCurrentMtfSeasonAlliancesRankingEvent>(OnGetCurrentSeasonAlliancesRanking);
        }

        public override void RemoveListeners() {
            this.Listeners().RemoveAll();
        }

        private void OnGetAllSeasons(GetAllMtfSeasonsEvent eventData) {
            SendCommand(new GetAllMtfSeasonsCommand());
        }

        private void OnGetCurrentMtfSeassonScore(GetCurrentMtfSeasonScoreEvent eventData) {
            SendCommand(new GetCurrentSeasonScoreCommand());
        }

        private void OnGetCurrentPointsInSeason(GetCurrentPointsInMtfSeasonEvent eventData) {
            SendCommand(new GetCurrentPointsInMtfSeasonCommand());
        }

        private void OnGetCurrentSeasonAlliancesRanking(GetCurrentMtfSeasonAlliancesRankingEvent eventData) {
            SendCommand(new GetCurrentMtfSeasonAllianceRankingCommand());
        }

        private void OnGetCurrentSeasonRanking(GetCurrentMtfSeasonRankingEvent eventData) {
            SendCommand(new GetCurrentMtfSeasonRankingCommand());
        }

        private void OnGetTopPlayersOfSeason(GetTopPlayersOfMtfSeasonEvent eventData) {
            // The season id is copied from the event, so the requester chooses which season's top
            // players are fetched.
            SendCommand(new GetTopPlayersOfMtfSeasonCommand(eventData.SeasonId));
        }
    }
}
