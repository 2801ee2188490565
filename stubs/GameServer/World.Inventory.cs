// Stand-in for the game's server: the consumables it sells and applies, read from the game's own
// balancing data, the stats its running timed buffs raise, and the shop offers on sale in this world.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace GameServer
{
    public partial class World
    {
        private readonly Dictionary<int, ConsumableWod> _consumables = new Dictionary<int, ConsumableWod>();
        private readonly Dictionary<int, ConsumableTypeWod> _consumableTypes = new Dictionary<int, ConsumableTypeWod>();

        public ConsumablesMetadata ConsumablesMetadata { get; private set; }

        /// <summary>
        /// The stat modifiers a timed buff targets (StatsMetadata).
        /// </summary>
        public StatsMetadata StatsMetadata { get; private set; }

        /// <summary>
        /// The store whose prices a consumable purchase pays.
        /// </summary>
        public int PlayerStoreId { get; private set; }

        /// <summary>
        /// The offers on sale; a paid purchase names one of them.
        /// </summary>
        public readonly List<Offer> Offers = new List<Offer>();

        /// <summary>
        /// Reads the consumables balancing (ConsumablesMetadata) and the player store id
        /// (PlayerStore) from the data folder the client ships.
        /// </summary>
        public void LoadConsumables(string dataFolder)
        {
            AssetBundle data = AssetBundle.LoadFromFile(dataFolder);
            ConsumablesMetadata = data.LoadAsset<ConsumablesMetadata>("ConsumablesMetadata");
            StatsMetadata = data.LoadAsset<StatsMetadata>("StatsMetadata");
            PlayerStoreId = data.LoadAsset<WodIdAsset>("PlayerStore").Id;
            AllianceCatalogId = data.LoadAsset<WodIdAsset>("AllianceCatalog").Id;
            AllianceStoreId = data.LoadAsset<WodIdAsset>("AllianceStore").Id;
            data.Unload(false);

            _consumables.Clear();
            _consumableTypes.Clear();
            foreach (ConsumableWod consumable in ConsumablesMetadata.Consumables)
                _consumables[consumable.Id] = consumable;
            foreach (ConsumableTypeWod type in ConsumablesMetadata.ConsumableContentTypes)
                _consumableTypes[type.Id] = type;
            LoadGameConfig(Path.Combine(dataFolder, "..", "StreamingAssets", "Standalone", "__essentialfiles__", "assetbundles", "GameConfig.asset"));
            QuestRules.LoadEvents(dataFolder);
        }

        /// <summary>
        /// Reads the balancing's offers (one on sale a price entry, with the contents QuestRules
        /// gives its offer), one-time rewards and MTF hand-in bands, milestones and places from the client's GameConfig.
        /// </summary>
        private void LoadGameConfig(string file)
        {
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement config = document.RootElement.GetProperty("GameConfig");
                Dictionary<int, string> offerIds = new Dictionary<int, string>();
                foreach (JsonElement offer in config.GetProperty("OfferCharacteristics").EnumerateArray())
                    offerIds[offer.GetProperty("_id").GetInt32()] = offer.GetProperty("OfferId").GetString();
                Offers.Clear();
                foreach (JsonElement price in config.GetProperty("OfferPrices").EnumerateArray())
                {
                    int characteristicId = price.GetProperty("TargetOfferWodId").GetInt32();
                    List<Quantity> contents = new List<Quantity>();
                    foreach (KeyValuePair<int, long> content in QuestRules.OfferContents[characteristicId])
                        contents.Add(new Quantity { WodId = content.Key, Amount = content.Value });
                    Offers.Add(new Offer
                    {
                        WodId = price.GetProperty("_id").GetInt32(),
                        CharacteristicId = characteristicId,
                        NameId = offerIds[characteristicId],
                        PackageId = offerIds[characteristicId],
                        PricePoint = price.GetProperty("OfferPriceId").GetInt32(),
                        BasicHCAmount = contents.Find(content => content.WodId == QuestRules.HardCurrencyStatId)?.Amount ?? 0,
                        ContentList = contents
                    });
                }
                QuestRules.OneTimeRewards.Clear();
                foreach (JsonElement reward in config.GetProperty("OneTimeRewards").EnumerateArray())
                {
                    Dictionary<int, long> contents = new Dictionary<int, long>();
                    foreach (JsonElement content in reward.GetProperty("Rewards").EnumerateArray())
                        contents[content.GetProperty("_id").GetInt32()] = (long)content.GetProperty("_quantity").GetDouble();
                    QuestRules.OneTimeRewards.Add(new QuestRules.OneTimeReward { WodId = reward.GetProperty("_id").GetInt32(), Trigger = reward.GetProperty("Trigger").GetString(), Contents = contents });
                }
                QuestRules.MtfHandInPoints.Clear();
                foreach (JsonElement band in config.GetProperty("MtfHandInRewards").EnumerateArray())
                    QuestRules.MtfHandInPoints[band.GetProperty("HandInThreshold").GetInt64()] = band.GetProperty("PointsPerUnit").GetDouble();
                Func<JsonElement, Dictionary<int, long>> mtfRewards = item =>
                {
                    Dictionary<int, long> rewards = new Dictionary<int, long>();
                    foreach (string list in new[] { "RewardsConsumables", "RewardsHardCurrency" })
                        foreach (JsonElement reward in item.GetProperty(list).EnumerateArray())
                            rewards[reward.GetProperty("TargetWodId").GetInt32()] = rewards.GetValueOrDefault(reward.GetProperty("TargetWodId").GetInt32()) + (long)reward.GetProperty("Quantity").GetDouble();
                    return rewards;
                };
                foreach (JsonElement milestone in config.GetProperty("MtfMilestones").EnumerateArray())
                    QuestRules.MtfMilestones[milestone.GetProperty("CumulativePointsRequired").GetInt64()] = mtfRewards(milestone);
                foreach (JsonElement place in config.GetProperty("MtfSoloLeaderboards").EnumerateArray())
                    QuestRules.MtfSoloPlaces[place.GetProperty("Ranks").GetProperty("UpperInclusive").GetInt64()] = mtfRewards(place);
                foreach (JsonElement place in config.GetProperty("MtfAllianceLeaderboards").EnumerateArray())
                    QuestRules.MtfAlliancePlaces[place.GetProperty("Ranks").GetProperty("UpperInclusive").GetInt64()] = mtfRewards(place);
            }
        }

        public ConsumableWod FindConsumable(int consumableId)
        {
            ConsumableWod consumable;
            return _consumables.TryGetValue(consumableId, out consumable) ? consumable : null;
        }

        public ConsumableType ConsumableTypeOf(ConsumableWod consumable)
        {
            ConsumableTypeWod type;
            return _consumableTypes.TryGetValue(consumable.ContentTypeWodId, out type) ? type.Type : ConsumableType.None;
        }

        /// <summary>
        /// The player store's price of one, or null when the player store does not sell it.
        /// </summary>
        public ConsumableStoreWod PlayerStorePrice(ConsumableWod consumable)
        {
            return consumable.ConsumableStores == null ? null : consumable.ConsumableStores.Find(store => store.TargetStoreWodId == PlayerStoreId);
        }

        /// <summary>
        /// Hard currency that buys the given seconds of a task, as the client prices it: the time
        /// skips of the first instant-buy mapping (TimeSkipInstantBuyMappings), as many of one as
        /// cover the time at its player store price, the cheapest of them.
        /// </summary>
        public long PriceOfTime(double seconds)
        {
            long best = 0;
            if (seconds <= 0)
                return 0;
            foreach (ConsumableReference reference in ConsumablesMetadata.TimeSkipInstantBuyMappings[0].ConsumableReferences)
            {
                ConsumableWod consumable = FindConsumable(reference.Id);
                TimeSkipWod skip = System.Array.Find(ConsumablesMetadata.TimeSkips, wod => wod.Id == consumable.TargetContentWodId);
                long price = (long)System.Math.Ceiling(seconds / skip.PrimaryEffect.TimeSkippedSeconds) * (long)PlayerStorePrice(consumable).Quantity;
                if (best == 0 || price < best)
                    best = price;
            }
            return best;
        }

        /// <summary>
        /// The player's stats with what its running timed buffs add: a buff's value to the stat
        /// modifier it targets, and an amount modifier's to each stat it targets (the second
        /// building queue's buff adds a building queue).
        /// </summary>
        public Dictionary<int, double> BuffedStats(PlayerState player, DateTime now)
        {
            Dictionary<int, double> stats = new Dictionary<int, double>(player.Stats);
            foreach (ActiveBuff running in player.ActiveBuffs(now))
            {
                TargetStatEffect effect = Array.Find(ConsumablesMetadata.TimedBuffs, wod => wod.Id == running.WodId).PrimaryEffect;
                List<int> raised = new List<int> { effect.TargetStatWodId };
                StatModifierWod modifier = Array.Find(StatsMetadata.StatModifiers, wod => wod.Id == effect.TargetStatWodId);
                if (modifier != null && modifier.Format() == "amount")
                    raised.AddRange(modifier.TargetWods.ConvertAll(target => target.TargetWodId));
                foreach (int statId in raised)
                {
                    double value;
                    stats.TryGetValue(statId, out value);
                    stats[statId] = value + effect.Value;
                }
            }
            return stats;
        }

        /// <summary>
        /// The stats changed, and those the running buffs raise, as the player now has them.
        /// </summary>
        public List<Stat> BuffedStatList(PlayerState player, List<int> changed, DateTime now)
        {
            List<Stat> list = new List<Stat>();
            foreach (KeyValuePair<int, double> stat in BuffedStats(player, now))
                if (changed.Contains(stat.Key) || stat.Value != player.StatValue(stat.Key))
                    list.Add(new Stat { StatId = stat.Key, CurrentValue = stat.Value });
            return list;
        }

        public Offer FindOffer(int offerWodId)
        {
            return Offers.Find(offer => offer.WodId == offerWodId);
        }
    }
}
