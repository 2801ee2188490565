/*
 * Holds the game's balancing configuration as read from JSON: one array or list of metadata
 * records per area, such as resources, currencies, units, traps, alliance rules, offers and
 * milestone rewards. Fields marked Required.Always make Newtonsoft report an error when their key
 * is missing. Notifications, OneTimeRewards and the Mtf lists may be absent and then stay null. A
 * few helpers read from these arrays: a linear id lookup, a requirement-type lookup, a cost sort
 * that follows the resources' display order, and a notification dictionary that is built on first
 * use and then kept.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Alliance.Metadata;
using PELSALIA.Millennium;
using PELSALIA.Millennium.MetaData;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Alliance.Metadata;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Notifications.MetaData;
using ElroRia.Millenium.Payments.Metadata;
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Millenium.UI.Metadata;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Durables.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Balancing
{
    [Serializable]
    public sealed class GameConfig
    {
        /// <summary>
        /// No Required setting is given, so a config without a "Version" key loads and this field
        /// stays null.
        /// </summary>
        [JsonProperty(PropertyName = "Version")]
        public string Version;

        [Header("Resurces")]
        [JsonProperty(PropertyName = "Resources", Required = Required.Always)]
        public ResourceWod[] Resources;

        [JsonProperty(PropertyName = "UnobtainiumMapping", Required = Required.Always)]
        public ResourceWod[] Unobtainium;

        [JsonProperty(PropertyName = "CurrencyMapping", Required = Required.Always)]
        public CurrencyWod[] Currencies;

        [JsonProperty(PropertyName = "RequirementTypes", Required = Required.Always)]
        public RequirementWod[] Requirements;

        [JsonProperty(PropertyName = "DailyAllianceHelpRewards", Required = Required.Always)]
        public DailyAllianceHelpRewardWod[] DailyAllianceHelpRewards;

        [Header("Guidance")]
        [JsonProperty(PropertyName = "Guidances", Required = Required.Always)]
        public GuidanceWod[] Guidances;

        [JsonProperty(PropertyName = "GoToTypes", Required = Required.Always)]
        public GoToTypeWod[] GoToTypes;

        [Header("Base Slots")]
        [JsonProperty(PropertyName = "MainBaseSlotGroups", Required = Required.Always)]
        public MainBaseSlotGroup[] MainBaseSlotsGroups;

        [JsonProperty(PropertyName = "MainBasePremiumSlots", Required = Required.Always)]
        public MainBasePremiumSlot[] MainBasePremiumSlots;

        [Header("Vault")]
        [JsonProperty(PropertyName = "VaultLevels", Required = Required.Always)]
        public VaultLevelWod[] VaultLevels;

        [Header("Units & Traps")]
        [JsonProperty(PropertyName = "UnitClasses", Required = Required.Always)]
        public ItemWod[] UnitClasses;

        [JsonProperty(PropertyName = "Units", Required = Required.Always)]
        public UnitWod[] Units;

        [JsonProperty(PropertyName = "TrapClasses", Required = Required.Always)]
        public ItemWod[] TrapClasses;

        [JsonProperty(PropertyName = "Traps", Required = Required.Always)]
        public TrapWod[] Traps;

        [JsonProperty(PropertyName = "UpkeepScalingRules", Required = Required.Always)]
        public UpkeepScalingRuleWod[] UpkeepScalingRules;

        [Header("Durables")]
        [JsonProperty(PropertyName = "Durables", Required = Required.Always)]
        public DurableWod[] Durables;

        [Header("Languages")]
        [JsonProperty(PropertyName = "languages", Required = Required.Always)]
        public LanguageWod[] Languages;

        [Header("Alliance")]
        [JsonProperty(PropertyName = "AllianceRules", Required = Required.Always)]
        public AllianceRulesWod[] AllianceRules;

        [JsonProperty(PropertyName = "AllianceRights", Required = Required.Always)]
        public AllianceRightWod[] AllianceRights;

        [JsonProperty(PropertyName = "AllianceRanks", Required = Required.Always)]
        public AllianceRankWod[] AllianceRanks;

        [Header("Notifications")]
        [JsonProperty(PropertyName = "Notifications", NullValueHandling = NullValueHandling.Ignore)]
        public NotificationWod[] Notifications;

        [JsonProperty(PropertyName = "OneTimeRewards", NullValueHandling = NullValueHandling.Ignore)]
        public OneTimeRewardWod[] OneTimeRewards;

        [Header("Offers")]
        [JsonProperty(PropertyName = "OfferCharacteristics", Required = Required.Always)]
        public OfferCharacteristicWod[] OfferCharacteristics;

        [JsonProperty(PropertyName = "OfferPrices", Required = Required.Always)]
        public OfferPriceWod[] OfferPrices;

        [Header("Mtf")]
        [JsonProperty(PropertyName = "MtfHandInRewards", NullValueHandling = NullValueHandling.Ignore)]
        public List<ElroRia.Millennium.MtfHandInRewardsWod> MtfHandInRewards;

        [JsonProperty(PropertyName = "MtfMilestones", NullValueHandling = NullValueHandling.Ignore)]
        public List<ElroRia.Millennium.MtfMilestoneWod> MtfMilestones;

        [JsonProperty(PropertyName = "MtfAlliancesMilestones", NullValueHandling = NullValueHandling.Ignore)]
        public List<ElroRia.Millennium.MtfMilestoneWod> MtfAlliancesMilestones;

        [JsonProperty(PropertyName = "MtfSoloLeaderboards", NullValueHandling = NullValueHandling.Ignore)]
        public List<ElroRia.Millennium.MtfSoloLeaderboardRewardWod> MtfSoloLeaderboards;

        [JsonProperty(PropertyName = "MtfAllianceLeaderboards", NullValueHandling = NullValueHandling.Ignore)]
        public List<ElroRia.Millennium.MtfAllianceLeaderboardRewardWod> MtfAllianceLeaderboards;

        /// <summary>
        /// Fixed at 300 seconds in code; it is not read from the configuration.
        /// </summary>
        public int TaskActionFreeSkipSeconds
        {
            get
            {
                return 300;
            }
        }

        /// <summary>
        /// Scans items in order and returns the first one whose Id matches, so with duplicate ids
        /// the earlier entry wins. It returns null when nothing matches. items itself must not be
        /// null, because items.Count is read.
        /// </summary>
        public static T GetItem<T>(IList<T> items, int id) where T : class, IItemWod
        {
            for (int index = 0; index < items.Count; ++index)
            {
                if (items[index].Id == id)
                {
                    return items[index];
                }
            }

            return null;
        }

        /// <summary>
        /// Array.Find returns null when no requirement has this id, and reading RequirementType on
        /// that null throws. Callers must pass an id that exists in Requirements.
        /// </summary>
        public string GetRequirementTypeById(long id)
        {
            return Array.Find(Requirements, requirementType => requirementType.Id == id).RequirementType;
        }

        /// <summary>
        /// Changes the list in place. First it adds a zero-quantity entry for every resource the
        /// list lacks, so each resource appears, then it sorts by display order. Example: resources
        /// 5 (order 2) and 7 (order 1) with list [5:100]. Resource 7 is added as 7:0, and the sort
        /// gives [7:0, 5:100].
        /// </summary>
        public void SortQuantityListByResourceOrder(List<QuantityItemWod> list)
        {
            for(int i = 0; i < Resources.Length; i++)
            {
                var found = false;
                for(int j = 0; j < list.Count; j++)
                {
                    if(list[j].Id == Resources[i].PossessedId)
                    {
                        found = true;
                        break;
                    }
                }

                if(found == false)
                {
                    // Uses the long constructor, so the padding quantity is stored as 0.0.
                    list.Add(new QuantityItemWod(Resources[i].PossessedId, 0L));
                }
            }

            list.Sort(SortCostByResourceOrder);
        }

        /// <summary>
        /// Comparison for List.Sort. It looks up each item's DisplayOrder in Resources, and an id
        /// missing from Resources keeps -1 as its order. Example: orders 3 and -1 give
        /// 3.CompareTo(-1) = 1, so the unlisted item sorts first.
        /// </summary>
        public int SortCostByResourceOrder(QuantityItemWod item1, QuantityItemWod item2)
        {
            var firstOrder = -1;
            var secondOrder = -1;
            for(int i = 0; i < Resources.Length; i++)
            {
                // Stops the scan early once both orders are found; the check runs at the start of
                // the next pass.
                if (firstOrder != -1 && secondOrder != -1)
                {
                    break;
                }

                if(item1.Id == Resources[i].PossessedId)
                {
                    firstOrder = Resources[i].DisplayOrder;
                }
                if (item2.Id == Resources[i].PossessedId)
                {
                    secondOrder = Resources[i].DisplayOrder;
                }
            }

            return firstOrder.CompareTo(secondOrder);
        }

        /// <summary>
        /// Cache for NotificationsById, built on the first read and then reused. Later changes to
        /// Notifications do not reach it.
        /// </summary>
        private Dictionary<int, NotificationWod> _notificationsById = null;
        public Dictionary<int, NotificationWod> NotificationsById
        {
            get
            {
                if (_notificationsById == null)
                {
                    // A null Notifications array gives an empty dictionary with capacity 0, not an
                    // exception.
                    _notificationsById = new Dictionary<int, NotificationWod>(Notifications == null ? 0 : Notifications.Length);
                    for (int i = 0; Notifications != null && i < Notifications.Length; i++)
                    {
                        NotificationWod notification = Notifications[i];
                        // Assignment through the indexer means a duplicate id replaces the earlier
                        // entry and does not throw, so the last one wins.
                        _notificationsById[notification.Id] = notification;
                    }
                }
                return _notificationsById;
            }
        }
    }
}
