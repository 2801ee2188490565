/*
 * Shows the alliance's end-of-season reward dialog and then broadcasts the resulting inventory,
 * stats and rankings updates. The dialog body is two localized lines joined by a newline: the
 * ended season's id, then the alliance's final position and total points. If the notice carries no
 * alliance ranking, nothing is shown and no event is sent.
 */
using System;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mtf;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;

namespace ElroRia.Millenium {
    public class MtfSeasonRankingEndUpdateNoticeAlliance : ServerNotice<SeasonRankingEndUpdateNoticeAlliance> {
        public MtfSeasonRankingEndUpdateNoticeAlliance() : base(166) { }

        public override void ProcessNotice(SeasonRankingEndUpdateNoticeAlliance response) {
            LogNotice(response);
            // Returns before any event is sent, so inventory and stats carried by a notice without
            // a ranking are not broadcast either.
            if (response.AllianceRanking == null) { return; }
            MtfSystem mtfSystemInstance = Systems.Get<MtfSystem>();
            LocalizationSystem localizationSystemInstance = Systems.Get<LocalizationSystem>();
            string sub = localizationSystemInstance.Text("mtf_reward_dialog_msg_season_end",
                response.EndedSeason.Id);
            // Appends the rank line, filled with position then total points, for example position
            // 3 and 4500 points.
            sub = sub + Constants.Environment.NewLine + localizationSystemInstance.Text("mtf_reward_dialog_msg_season_rank_with_ub",
                response.AllianceRanking.Position, response.AllianceRanking.TotalPoints);
            string title = localizationSystemInstance.Text("mtf_reward_dialog_title_season");
            string btnTxt = localizationSystemInstance.Text("quest_btn_collect");
            // The Alliance season type and the ranking position are passed so the helper can pick
            // the dialog variant for this rank.
            mtfSystemInstance.Helper.ShowSeasonRewardDialog(MtfSeasonType.Alliance, title, sub, response.AllianceRanking.Position, btnTxt);
            EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
            // Stats arrive in protobuf form and are converted to the value list that the stats
            // event expects.
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            EventsManager.SendEvent<MtfRankingsUpdateNecessaryEvent>(null);
        }
    }
}
