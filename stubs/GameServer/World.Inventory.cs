// Stand-in for the game's server: the consumables it sells and applies, read from the game's own
// balancing data, and the shop offers on sale in this world.
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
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

        public Offer FindOffer(int offerWodId)
        {
            return Offers.Find(offer => offer.WodId == offerWodId);
        }
    }
}
