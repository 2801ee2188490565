/*
 * Turns a battle notice into per-side mail report data. MailReportBattleDetailsData picks the
 * reports for one side, meaning the main participant plus its supporters. It wraps each of them in
 * MailReportBattleDetailsIndividualData, and depending on the mail configuration it sums side
 * totals into MailReportBattleTotalStats. It also adds up the active player's own resource and
 * item loot by id. Each individual wrapper lazily builds boost name lists and per-unit and
 * per-trap rows (ReportUnitData) from its report.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Military;
using PELSALIA.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.Research;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// Battle details total stats
    /// </summary>
    public sealed class MailReportBattleTotalStats
    {
        /// <summary>
        /// Sum of MightLost over every report on the side.
        /// </summary>
        public double MightLost;
        public double UnitsStarted;
        public double UnitsEnded;
        public double UnitsWounded;
        /// <summary>
        /// Trap counts are summed like unit counts, from the started and ended trap lists.
        /// </summary>
        public double TrapsStarted;
        public double TransEnded;
    }

    /// <summary>
    /// Battle details of one side
    /// </summary>
    public sealed class MailReportBattleDetailsData
    {
        public List<MailReportBattleDetailsIndividualData> Individuals { get; private set; }
        public MailReportBattleTotalStats Stats { get; private set; }
        public MailReportBattleDetailsIndividualData LeaderData { get; private set; }

        public readonly Dictionary<int, double> ResourceLoot;
        public readonly Dictionary<int, double> ItemsLoot;

        public readonly bool IsActivePlayer;

        public readonly ParticipantType MainParticipantType;
        public readonly bool IsAttacker;
        
        /// <summary>
        /// mainParticipantType decides the side. activePlayerId decides which reports feed the loot
        /// dictionaries and IsActivePlayer. configuration decides which of Stats, ResourceLoot and
        /// ItemsLoot exist at all.
        /// </summary>
        public MailReportBattleDetailsData(BattleUpdateNotice details, ReportConfig configuration, long activePlayerId, ParticipantType mainParticipantType)
        {
            MainParticipantType = mainParticipantType;
            IsAttacker = mainParticipantType == ParticipantType.ParticipantType_1_Attacker;
            // A side is the main type plus its support type. Attacker pairs with SupportAttacker,
            // and any other main type pairs with SupportDefender; for example, Defender gives
            // {Defender, SupportDefender}.
            List<ParticipantType> sideParticipants = new List<ParticipantType>
            {
                mainParticipantType, 
                mainParticipantType == ParticipantType.ParticipantType_1_Attacker ? ParticipantType.ParticipantType_2_SupportAttacker : ParticipantType.ParticipantType_4_SupportDefender
            };

            List<IndividualBattleReport> reports = details.BattleReports.FindAll(temp => sideParticipants.Contains(temp.ParticipantType));
            
            Individuals = new List<MailReportBattleDetailsIndividualData>();

            MailSystem config = Systems.Get<MailSystem>();
            
            
            // These flags are read once. Stats, ResourceLoot and ItemsLoot are left null when
            // their content type is missing, so callers must check for null.
            bool hasResults = config.HasContentType(configuration, MailContentType.BattleResults);
            
            // Resource loot is gathered when either the resource list or the Unobtanium content
            // type is configured.
            bool hasResources = config.HasContentType(configuration, MailContentType.ResourceList) ||
                                config.HasContentType(configuration, MailContentType.Unobtanium);
            
            bool hasItems = config.HasContentType(configuration, MailContentType.ItemsList);
            
            if (hasResources) ResourceLoot = new Dictionary<int, double>();
            if (hasItems) ItemsLoot = new Dictionary<int, double>();
            if (hasResults) Stats = new MailReportBattleTotalStats();
            
            // Individuals keeps the order in which FindAll returned the reports.
            for (int i = 0; i < reports.Count; i++)
            {
                MailReportBattleDetailsIndividualData battleData = new MailReportBattleDetailsIndividualData(reports[i]);
                Individuals.Add(battleData);

                // Unit counts are summed through GetTotalAmount across all unit types, so the
                // totals mix every unit kind into one number.
                if (hasResults)
                {
                    Stats.MightLost += battleData.Report.MightLost;
                    Stats.UnitsStarted += GetTotalAmount(battleData.Report.UnitsStartedWith);
                    Stats.UnitsWounded += GetTotalAmount(battleData.Report.UnitsWounded);
                    Stats.UnitsEnded += GetTotalAmount(battleData.Report.UnitsEndedWith);
                    
                    Stats.TrapsStarted += GetTotalAmount(battleData.Report.TrapsStartedWith);
                    Stats.TransEnded += GetTotalAmount(battleData.Report.TrapsEndedWith);
                }
                
                // Loot is counted only from the active player's own reports, never from allies on
                // the same side.
                if (hasResources && battleData.Report.PlayerId == activePlayerId)
                {
                    for (int j = 0; j < battleData.Report.ResourcesLooted.Count; j++)
                    {
                        Stat item = battleData.Report.ResourcesLooted[j];
                        AddToDictionary(ResourceLoot, item.StatId, item.CurrentValue);
                    }
                }

                if (hasItems && battleData.Report.PlayerId == activePlayerId)
                {
                    for (int j = 0; j < battleData.Report.ConsumablesAwarded.Count; j++)
                    {
                        Quantity item = battleData.Report.ConsumablesAwarded[j];
                        AddToDictionary(ItemsLoot, item.WodId, item.Amount);
                    }
                    // MaterialList is null-checked here, unlike ConsumablesAwarded. Materials and
                    // consumables share ItemsLoot, so a WodId present in both is summed.
                    if (battleData.Report.MaterialList != null)
                    {
                        for (int j = 0; j < battleData.Report.MaterialList.Count; j++)
                        {
                            Quantity item = battleData.Report.MaterialList[j];
                            AddToDictionary(ItemsLoot, item.WodId, item.Amount);
                        }
                    }
                }

                // Only the main attacker or defender counts as leader. If several such reports
                // exist, the last one in the list wins, and LeaderData stays null when none is
                // found.
                if (battleData.Report.ParticipantType == ParticipantType.ParticipantType_1_Attacker || battleData.Report.ParticipantType == ParticipantType.ParticipantType_3_Defender)
                {
                    LeaderData = battleData;
                }

                // True as soon as any report on the side belongs to the active player.
                if(battleData.Report.PlayerId == activePlayerId) IsActivePlayer = true;
            }   
        }

        /// <summary>
        /// Adds the value to an existing key or creates the key. For example, adding 100 and then
        /// 50 under key 5 leaves 150.
        /// </summary>
        private void AddToDictionary(Dictionary<int, double> dict, int key, double value)
        {
            if (!dict.ContainsKey(key)) 
            {
                dict.Add(key, value);
            }
            else
            {
                dict[key] += value;
            }
        }

        /// <summary>
        /// Sums Amount over the list; an empty list gives 0.
        /// </summary>
        private double GetTotalAmount(List<Quantity> listOfItems)
        {
            double sum = 0;
            for (int i = 0; i < listOfItems.Count; i++)
            {
                sum += listOfItems[i].Amount;
            }
            return sum;
        }
    }
    
    /// <summary>
    /// Battle details of a single participant
    /// </summary>
    public class MailReportBattleDetailsIndividualData
    {
        public const string DEFAULT_MERC_BASE_ICON = "worldmap_mercbase";

        public readonly IndividualBattleReport Report;

        /// <summary>
        /// Defaults to false and is not set in this class. When true, the name is localized through
        /// the affix name format and the icon becomes DEFAULT_MERC_BASE_ICON.
        /// </summary>
        public bool IsPVE;
        
        private List<object> _heroBoosts;
        private List<object> _heroEquipmentBoosts;
        private List<object> _researchBoosts;

        private List<ReportUnitData> _unitsData;
        private List<ReportUnitData> _trapsData;
        
        public MailReportBattleDetailsIndividualData(IndividualBattleReport battleReport)
        {
            Report = battleReport;
        }

        public string PlayerName => IsPVE ? Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(Report.Name)) : Report.Name;
        public double PowerAmount => Report.MightStart;

        public string HeroName => Report.HeroName;
        public double HeroLevel => Report.HeroLevelWodId;
        /// <summary>
        /// Negative XP is clamped to 0 for display.
        /// </summary>
        public double GainedXp => Mathf.Max((float)Report.XpGained, 0);

        public bool HasHero => !string.IsNullOrEmpty(HeroName);
        public bool IsSuporter => Report.ParticipantType == ParticipantType.ParticipantType_2_SupportAttacker || Report.ParticipantType == ParticipantType.ParticipantType_4_SupportDefender;
        
        /// <summary>
        /// Non-PvE players get their sprite from the profile system by visual id.
        /// </summary>
        public string PlayerIconSpriteId => IsPVE ? DEFAULT_MERC_BASE_ICON : Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(Report.PlayerVisualWodId);

        public bool IsAttacker => Report.ParticipantType == ParticipantType.ParticipantType_1_Attacker || Report.ParticipantType == ParticipantType.ParticipantType_2_SupportAttacker;

        public List<object> HeroBoosts
        {
            get
            {
                // Built only when boosted stat ids exist; otherwise the getter returns null. The
                // list can end up empty but non-null when every id is hidden.
                if (_heroBoosts == null && Report.HeroBoostedStatIds != null && Report.HeroBoostedStatIds.Count > 0)
                {
                    _heroBoosts = new List<object>();
                    MillenniumStatsSystem statsInstance = Systems.Get<MillenniumStatsSystem>();
                    MillenniumLocalizationSystem locInstance = Systems.Get<MillenniumLocalizationSystem>();
                    Affixes affixedStrings = Systems.Get<IAffixesHolder>().Affixes;
                    MailSystem mailSys = Systems.Get<MailSystem>();

                    for (int j = 0; j < Report.HeroBoostedStatIds.Count; j++)
                    {
                        // Skips hero skills that MailSystem reports as not visible in the list.
                        if (!mailSys.IsHeroSkilVisibleInList(Report.HeroBoostedStatIds[j])) continue;
                        IItemWod heroWod = statsInstance.GetStatWodById(Report.HeroBoostedStatIds[j]);
                        _heroBoosts.Add(new StringParameters(locInstance.Text(affixedStrings.HeroSkillName.Format(heroWod.Name))));
                    }
                }
                return _heroBoosts;
            }
        }

        public List<object> HeroEquipmentBoosts
        {
            get
            {
                if (_heroEquipmentBoosts == null && Report.EquipmentBoostedStatIds != null && Report.EquipmentBoostedStatIds.Count > 0)
                {
                    _heroEquipmentBoosts = new List<object>();
                    MillenniumStatsSystem statsInstance = Systems.Get<MillenniumStatsSystem>();
                    MillenniumLocalizationSystem locInstance = Systems.Get<MillenniumLocalizationSystem>();
                    Affixes affixedStrings = Systems.Get<IAffixesHolder>().Affixes;
                    for (int j = 0; j < Report.EquipmentBoostedStatIds.Count; j++)
                    {
                        StatFormatter statInfo = statsInstance.StatFormattingHelper.GetStatFormatter(Report.EquipmentBoostedStatIds[j]);
                        // Falls back to the literal "Unknown" when no stat formatter exists for
                        // the id, so each id still adds one entry.
                        string boostName = "Unknown";
                        if (statInfo != null)
                        {
                           boostName = locInstance.Text(affixedStrings.Name.Format(statInfo.NameKey));
                        }
                        _heroEquipmentBoosts.Add(new StringParameters(boostName));
                    }
                }
                return _heroEquipmentBoosts;
            }
        }

        public List<object> ResearchBoosts
        {
            get
            {
                // Returns null when there are no research ids; otherwise adds one research name
                // per id.
                if (_researchBoosts == null && Report.ResearchBoostedStatIds != null && Report.ResearchBoostedStatIds.Count > 0)
                {
                    _researchBoosts = new List<object>();
                    ResearchSystem researchInstance = Systems.Get<ResearchSystem>();
                    for (int j = 0; j < Report.ResearchBoostedStatIds.Count; j++)
                    {
                        _researchBoosts.Add(new StringParameters(researchInstance.GetResearchName(Report.ResearchBoostedStatIds[j])));
                    }
                }
                return _researchBoosts;
            }
        }

        public List<ReportUnitData> UnitsData
        {
            get
            {
                if (_unitsData == null)
                {
                    // Rows are keyed by unit WodId, and the started list defines which rows exist.
                    // A duplicate started id makes Add throw.
                    Dictionary<int, ReportUnitData> unitDict = new Dictionary<int, ReportUnitData>();
                    for (int i = 0; i < Report.UnitsStartedWith.Count; i++)
                    {
                        Quantity startQuantity = Report.UnitsStartedWith[i];
                        unitDict.Add(startQuantity.WodId, new ReportUnitData { UnitWodId = startQuantity.WodId, UnitsStart = startQuantity.Amount });
                    }
                    for (int i = 0; i < Report.UnitsEndedWith.Count; i++)
                    {
                        // Every ended or wounded id must already have a started row, or the
                        // indexer throws KeyNotFoundException. Units missing from these lists keep
                        // 0.
                        unitDict[Report.UnitsEndedWith[i].WodId].UnitsEnd = Report.UnitsEndedWith[i].Amount;
                    }
                    for (int i = 0; i < Report.UnitsWounded.Count; i++)
                    {
                        unitDict[Report.UnitsWounded[i].WodId].UnitsWounded = Report.UnitsWounded[i].Amount;
                    }
                    _unitsData = unitDict.Values.ToList();
                }
                return _unitsData;
            }            
        }

        public List<ReportUnitData> TrapsData
        {
            get
            {
                if (_trapsData == null)
                {
                    // Same merge as UnitsData but without wounded counts, and each row is marked
                    // as a non-unit.
                    Dictionary<int, ReportUnitData> trapsDict = new Dictionary<int, ReportUnitData>();
                    for (int i = 0; i < Report.TrapsStartedWith.Count; i++)
                    {
                        Quantity startQuantity = Report.TrapsStartedWith[i];
                        trapsDict.Add(startQuantity.WodId, new ReportUnitData { UnitWodId = startQuantity.WodId, UnitsStart = startQuantity.Amount, IsUnit = false});
                    }
                    for (int i = 0; i < Report.TrapsEndedWith.Count; i++)
                    {
                        // An ended trap id without a started row throws KeyNotFoundException.
                        trapsDict[Report.TrapsEndedWith[i].WodId].UnitsEnd = Report.TrapsEndedWith[i].Amount;
                    }
                    _trapsData = trapsDict.Values.ToList();
                }
                return _trapsData;
            }            
        }
        
        public double TrapsDestroyed => Report.EnemyTrapsDestroyed;
        public double ConfirmedKills => Report.EnemyUnitsKilled;
    }

    /// <summary>
    /// Report unit data
    /// </summary>
    public class ReportUnitData
    {
        public int UnitWodId;
        public long UnitsStart;
        public long UnitsEnd;
        public long UnitsWounded;
        public bool IsUnit = true;

        /// <summary>
        /// Losses are what neither ended nor was wounded. For example, start 100, end 60 and
        /// wounded 25 give 15 died.
        /// </summary>
        public long UnitsDied => UnitsStart - UnitsEnd - UnitsWounded;

        /// <summary>
        /// Wounded units count as staying; with the numbers above that gives 85.
        /// </summary>
        public long UnitStayed => UnitsWounded + UnitsEnd;
    }
}
