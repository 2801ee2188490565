/*
 * Shows the player's end-of-season reward dialog and then broadcasts inventory, stats and rankings
 * updates. It mirrors the alliance version, but reads the player ranking and uses the Regional
 * season type. The body joins a localized season-ended line and a rank line, with position and
 * total points, using a newline. If there is no player ranking, it exits before any dialog or
 * event.
 */
using System;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mtf;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium;
using ElroRia.Millennium.Stats;

namespace ElroRia.Millenium {
    public class MtfSeasonRankingEndUpdateNoticePlayer : ServerNotice<SeasonRankingEndUpdateNoticePlayer> {
        public MtfSeasonRankingEndUpdateNoticePlayer() : base(117) { }

        public override void ProcessNotice(SeasonRankingEndUpdateNoticePlayer response) {
            LogNotice(response);
            // The early return also skips the inventory and stats broadcasts that this notice may
            // carry.
            if (response.PlayerRanking == null) { return; }
            MtfSystem mtfSystemInstance = Systems.Get<MtfSystem>();
            LocalizationSystem localizationSystemInstance = Systems.Get<LocalizationSystem>();
            string sub = localizationSystemInstance.Text("mtf_reward_dialog_msg_season_end",
                response.EndedSeason.Id);
            // Rank line arguments are position then total points, for example position 12 and 980
            // points.
            sub = sub + Constants.Environment.NewLine + localizationSystemInstance.Text("mtf_reward_dialog_msg_season_rank_with_ub",
                response.PlayerRanking.Position, response.PlayerRanking.TotalPoints);
            string title = localizationSystemInstance.Text("mtf_reward_dialog_title_season");
            string btnTxt = localizationSystemInstance.Text("quest_btn_collect");

            // Regional is the season type used for the player's own ranking, while the alliance
            // notice passes Alliance.
            mtfSystemInstance.Helper.ShowSeasonRewardDialog(MtfSeasonType.Regional, title, sub, response.PlayerRanking.Position, btnTxt);
            EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            EventsManager.SendEvent<MtfRankingsUpdateNecessaryEvent>(null);
        }
    }
}
