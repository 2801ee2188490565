/*
 * ScriptableObject gathering the report-mail settings that MailConfiguration reads: type and
 * content entries searched in list order, color sets for active and non-active players,
 * participant keys, scouting modules per scenario, and banner rules.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public sealed class ReportsConfig : ScriptableObject
    {
        [ContextMenuItem("Refresh", "Refresh")]
        [ContextMenuItem("Sort", "Sort")]
        public List<ReportConfig> ReportConfigurations;

        public List<ReportContentHeaderConfiguration> ReportContentConfigurations;

        public List<ReportStatusLocaConfig> ReportStatusLocaConfigs;

        public BattleDetailsColorConfig ActivePlayerBattleDetailsColorConfig;

        public BattleDetailsColorConfig NonactivePlayerBattleDetailsColorConfig;

        public List<BattleParticipantLocaConfig> BattleParticipantLocaConfigurations;

        public List<ScoutingModulesConfiguration> ScoutingModulesConfigurations;

        /// <summary>
        /// Order matters here: GetReportBannerImageConfig returns the first entry that matches.
        /// </summary>
        public List<ReportBannerImageConfig> BannerConfigurations;
    }
}
