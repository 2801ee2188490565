// Stand-in for the game's server: the inventory, the consumables shop and its boosts, the offers
// and the paid purchases, answered from the world's consumables balancing and the player's state.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Payment;
using Com.Elroria.Millennium.Protobuf.Vault;
using Com.Elroria.Millennium.Protobuf.Player;
using Core.Payment;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using PELSALIA.Millennium;

namespace GameServer
{
    public static class InventoryHandlers
    {
        /// <summary>
        /// The message id of the payment module's receipt check (MillenniumPaymentsSystem's VPP).
        /// </summary>
        public const int VerifyPurchaseMessageId = 1001;
        public const int VaultUpdateLevelNoticeId = 201;

        private const int PurchaseCompleteMessageId = 137;


        public static void Register(Server server)
        {
            World world = server.World;

            server.On<PlayerInventoryQueryRequest>((int)GameCommands.UpdatePlayerInventory, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, world.UnitRules);
                if (player == null)
                    return Reply.Fail(new PlayerInventoryQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                // The consumables, the crafting materials, the equipment and what is being made.
                return Reply.Ok(new PlayerInventoryQueryResponse
                {
                    ConsumableList = player.ConsumableList(),
                    MaterialList = UnitsHandlers.Quantities(player.Materials),
                    EquipmentList = player.Equipment.Values.Select(CraftingHandlers.ToProto).ToList(),
                    ManufacturingTask = CraftingHandlers.Task(player.Crafting, world.UnitRules)
                }.ToBytes());
            });

            server.On<PlayerActiveBuffQueryRequest>((int)GameCommands.PlayerActiveBuffQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new PlayerActiveBuffQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                return Reply.Ok(new PlayerActiveBuffQueryResponse { BuffList = session.Player.ActiveBuffs(DateTime.UtcNow) }.ToBytes());
            });

            server.On<PurchaseConsumablesRequest>((int)GameCommands.PurchaseConsumables, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new PurchaseConsumablesResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<int> changedStats = new List<int>();
                string refusal = Buy(world, session.Player, request.InventoryList, changedStats);
                if (refusal != null)
                    return Reply.Fail(new PurchaseConsumablesResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                return Reply.Ok(new PurchaseConsumablesResponse
                {
                    InventoryList = session.Player.ConsumableList(),
                    StatList = session.Player.StatList(changedStats)
                }.ToBytes());
            });

            server.On<ActivateConsumablesRequest>((int)GameCommands.ActivateConsumables, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ActivateConsumablesResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<int> changedStats = new List<int>();
                string refusal = Use(world, session.Player, request.ToUse, request.PurchaseAndUse, changedStats);
                if (refusal != null)
                    return Reply.Fail(new ActivateConsumablesResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                // A resource pack moves the quests that count that resource.
                if (session.Player.BaseQuests != null)
                    QuestHandlers.PushQuestUpdates(session, session.Player, world.QuestRules);
                return Reply.Ok(new ActivateConsumablesResponse
                {
                    CurrentInventory = session.Player.ConsumableList(),
                    StatList = world.BuffedStatList(session.Player, changedStats, DateTime.UtcNow)
                }.ToBytes());
            });

            server.On<InventoryCheatRequest>((int)GameCommands.InventoryCheat, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new InventoryCheatResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                // Only consumables are kept; no list clears them, InventoryAddOption adds, else removes.
                if (request.InventoryList == null)
                    session.Player.Consumables.Clear();
                else
                    foreach (Quantity quantity in request.InventoryList)
                        session.Player.AddConsumables(quantity.WodId, request.InventoryAddOption ? quantity.Amount : -quantity.Amount);

                return Reply.Ok(new InventoryCheatResponse
                {
                    ConsumableList = session.Player.ConsumableList(),
                    MaterialList = new List<Quantity>(),
                    EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>()
                }.ToBytes());
            });

            server.On<OffersAvailableQueryRequest>((int)GameCommands.OffersAvailableQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new OffersAvailableQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                return Reply.Ok(Offers(world).ToBytes());
            });

            // A purchase the store reports paid: the custom data names the offer bought. The offer's
            // contents are granted and pushed with PurchaseComplete before the answer.
            server.On<VPPRequest>(VerifyPurchaseMessageId, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new VPPResponse { ResponseCode = (int)PaymentErrorCode.INVALID_ACCOUNT, PHPResponse = "Not logged in" }.ToBytes());

                int offerWodId;
                Offer offer = int.TryParse(request.CustomData, out offerWodId) ? world.FindOffer(offerWodId) : null;
                if (offer == null || string.IsNullOrEmpty(request.Receipt))
                    return Reply.Fail(new VPPResponse { ResponseCode = (int)PaymentErrorCode.PACKAGE_IS_NULL, PHPResponse = "No such offer" }.ToBytes());

                List<int> changedStats = new List<int>();
                foreach (Quantity content in offer.ContentList)
                {
                    if (world.FindConsumable(content.WodId) != null)
                    {
                        session.Player.AddConsumables(content.WodId, content.Amount);
                    }
                    else
                    {
                        session.Player.Stats[content.WodId] = session.Player.StatValue(content.WodId) + content.Amount;
                        changedStats.Add(content.WodId);
                    }
                }

                // An offer at a vault level's price point unlocks that level.
                int vaultLevel = world.QuestRules.VaultLevelUnlockedBy(offer.PricePoint);
                if (vaultLevel > session.Player.VaultLevel)
                {
                    session.Player.VaultLevel = vaultLevel;
                    Dictionary<int, double> levelStats = world.QuestRules.VaultLevelStats(vaultLevel);
                    foreach (KeyValuePair<int, double> stat in levelStats)
                        session.Player.Stats[stat.Key] = stat.Value;
                    session.Push(VaultUpdateLevelNoticeId, new VaultUpdateLevelNotice { NewLevel = vaultLevel, ChangedStat = session.Player.StatList(levelStats.Keys) }.ToBytes());
                }

                session.Push(PurchaseCompleteMessageId, new PurchaseComplete
                {
                    StatList = session.Player.StatList(changedStats),
                    InventoryList = session.Player.ConsumableList(),
                    PurchasedOfferWodId = offer.WodId,
                    OffersAvailable = Offers(world)
                }.ToBytes());
                return Reply.Ok(new VPPResponse { ResponseCode = 0, PHPResponse = "OK" }.ToBytes());
            });
        }

        private static OffersAvailableQueryResponse Offers(World world)
        {
            DateTime now = DateTime.UtcNow;
            return new OffersAvailableQueryResponse
            {
                OfferList = new List<Offer>(world.Offers),
                SecondsUntilReset = (long)(now.Date.AddDays(1) - now).TotalSeconds
            };
        }

        /// <summary>
        /// Uses time skips (bought first with purchaseAndUse); skipped is the seconds they take
        /// off. All or nothing; returns why it was refused, or null.
        /// </summary>
        internal static string SkipTime(World world, PlayerState player, List<Quantity> toUse, bool purchaseAndUse, List<int> changedStats, out long skipped)
        {
            skipped = 0;
            if (toUse == null || toUse.Count == 0)
                return "No time skip to use";
            foreach (Quantity quantity in toUse)
            {
                ConsumableWod consumable = world.FindConsumable(quantity.WodId);
                if (consumable == null || world.ConsumableTypeOf(consumable) != ConsumableType.TimeSkip || quantity.Amount <= 0)
                    return "Consumable " + quantity.WodId + " is no time skip";
                if (!purchaseAndUse && player.ConsumableCount(quantity.WodId) < quantity.Amount)
                    return "Not enough of consumable " + quantity.WodId;
            }
            string refusal = purchaseAndUse ? Buy(world, player, toUse, changedStats) : null;
            if (refusal != null)
                return refusal;
            foreach (Quantity quantity in toUse)
            {
                ConsumableWod consumable = world.FindConsumable(quantity.WodId);
                TimeSkipWod skip = Array.Find(world.ConsumablesMetadata.TimeSkips, wod => wod.Id == consumable.TargetContentWodId);
                skipped += skip.PrimaryEffect.TimeSkippedSeconds * quantity.Amount;
                player.AddConsumables(quantity.WodId, -quantity.Amount);
            }
            return null;
        }

        /// <summary>
        /// Takes one held consumable of the given kind, bought first with purchaseAndUse (a
        /// rename, a new picture or symbol). Returns why it was refused, or null.
        /// </summary>
        internal static string TakeOrBuy(World world, PlayerState player, int consumableId, ConsumableType type, bool purchaseAndUse, List<int> changedStats)
        {
            ConsumableWod consumable = world.FindConsumable(consumableId);
            if (consumable == null || world.ConsumableTypeOf(consumable) != type)
                return "Consumable " + consumableId + " is no " + type;
            if (!purchaseAndUse && player.ConsumableCount(consumableId) < 1)
                return "Not enough of consumable " + consumableId;
            string refusal = purchaseAndUse ? Buy(world, player, new List<Quantity> { new Quantity { WodId = consumableId, Amount = 1 } }, changedStats) : null;
            if (refusal == null)
                player.AddConsumables(consumableId, -1);
            return refusal;
        }

        /// <summary>
        /// Buys the consumables at their player-store price; all or nothing. Returns why it was
        /// refused, or null.
        /// </summary>
        private static string Buy(World world, PlayerState player, List<Quantity> toBuy, List<int> changedStats)
        {
            if (toBuy == null || toBuy.Count == 0)
                return "Nothing to buy";

            Dictionary<int, double> costs = new Dictionary<int, double>();
            foreach (Quantity quantity in toBuy)
            {
                ConsumableWod consumable = world.FindConsumable(quantity.WodId);
                if (consumable == null)
                    return "Unknown consumable " + quantity.WodId;
                if (quantity.Amount <= 0)
                    return "Amount must be positive";
                ConsumableStoreWod price = world.PlayerStorePrice(consumable);
                if (price == null)
                    return "Consumable " + quantity.WodId + " is not sold in the store";

                double cost;
                costs.TryGetValue(price.TargetCostWodId, out cost);
                costs[price.TargetCostWodId] = cost + (double)price.Quantity * quantity.Amount;
            }

            foreach (KeyValuePair<int, double> cost in costs)
                if (player.StatValue(cost.Key) < cost.Value)
                    return cost.Key == world.BuildingRules.HardCurrencyStatId ? "Not enough hard currency" : "Not enough of currency " + cost.Key;

            foreach (KeyValuePair<int, double> cost in costs)
            {
                player.Stats[cost.Key] = player.StatValue(cost.Key) - cost.Value;
                changedStats.Add(cost.Key);
            }
            foreach (Quantity quantity in toBuy)
                player.AddConsumables(quantity.WodId, quantity.Amount);
            return null;
        }

        /// <summary>
        /// Uses held consumables (bought first with purchaseAndUse): a pack adds its resource, a
        /// timed buff runs (longer when it already runs), an inventory expansion raises its stat
        /// (the equipment inventory's size). Other kinds are used through their own
        /// requests (a time skip on its task). All or nothing; returns why it was refused, or null.
        /// </summary>
        private static string Use(World world, PlayerState player, List<Quantity> toUse, bool purchaseAndUse, List<int> changedStats)
        {
            if (toUse == null || toUse.Count == 0)
                return "Nothing to use";

            foreach (Quantity quantity in toUse)
            {
                ConsumableWod consumable = world.FindConsumable(quantity.WodId);
                if (consumable == null)
                    return "Unknown consumable " + quantity.WodId;
                if (quantity.Amount <= 0)
                    return "Amount must be positive";
                ConsumableType type = world.ConsumableTypeOf(consumable);
                if (type != ConsumableType.Pack && type != ConsumableType.TimedBuff && type != ConsumableType.InventoryExpand)
                    return "Consumable " + quantity.WodId + " is not used on its own";
                if (!purchaseAndUse && player.ConsumableCount(quantity.WodId) < quantity.Amount)
                    return "Not enough of consumable " + quantity.WodId;
            }

            if (purchaseAndUse)
            {
                string refusal = Buy(world, player, toUse, changedStats);
                if (refusal != null)
                    return refusal;
            }

            DateTime now = DateTime.UtcNow;
            ConsumablesMetadata metadata = world.ConsumablesMetadata;
            foreach (Quantity quantity in toUse)
            {
                ConsumableWod consumable = world.FindConsumable(quantity.WodId);
                if (world.ConsumableTypeOf(consumable) == ConsumableType.Pack)
                {
                    PackWod pack = Array.Find(metadata.Packs, wod => wod.Id == consumable.TargetContentWodId);
                    int resourceId = pack.PrimaryEffect.TargetResourceWodId;
                    player.Stats[resourceId] = player.StatValue(resourceId) + (double)pack.PrimaryEffect.Value * quantity.Amount;
                    changedStats.Add(resourceId);
                }
                else if (world.ConsumableTypeOf(consumable) == ConsumableType.InventoryExpand)
                {
                    TargetStatEffect effect = Array.Find(metadata.ConsumableEquipmentInventoryExpands, wod => wod.Id == consumable.TargetContentWodId).PrimaryEffect;
                    player.Stats[effect.TargetStatWodId] = player.StatValue(effect.TargetStatWodId) + effect.Value * quantity.Amount;
                    changedStats.Add(effect.TargetStatWodId);
                }
                else
                {
                    TimedBuffWod buff = Array.Find(metadata.TimedBuffs, wod => wod.Id == consumable.TargetContentWodId);
                    player.ExtendBuff(buff.Id, buff.SecondaryEffect.DurationSeconds * quantity.Amount, now);
                }
                player.AddConsumables(quantity.WodId, -quantity.Amount);
            }
            return null;
        }
    }
}
