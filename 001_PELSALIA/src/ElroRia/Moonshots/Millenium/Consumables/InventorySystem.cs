/*
 * Keeps the client copy of the player's consumable inventory, the alliance store stock and the
 * alliance catalog wish lists. AwakeSystem creates the three dictionaries and subscribes to server
 * events. Each update event clears one dictionary, refills it from the message and passes that
 * same dictionary on in a follow-up event. Leaving or disbanding an alliance clears both alliance
 * maps without sending any event. Queries read the maps directly, and the debug commands do not
 * touch them; they only send an InventoryCheatEvent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using ElroRia.Millenium.Balancing.Metadata;
using Com.Elroria.Millennium.Protobuf.Player;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Inventory.Events;

namespace ElroRia.Moonshots.Millenium.Consumables {
    
    public sealed class InventorySystem : MonoBehaviour, ISystem {
        public Dictionary<int, ValueStat> ConsumableInventory { get; private set; }
        public Dictionary<int, ValueStat> ConsumableAllianceStoreInventory { get; private set; }
        /// <summary>
        /// Maps a catalog item id to the ids of the alliance members who wished for it.
        /// </summary>
        public Dictionary<int, List<long>> ConsumableAllianceCatalogWishInventory { get; private set; }

        public void AwakeSystem() {
            // Created here rather than at declaration, so queries made before AwakeSystem find
            // null dictionaries.
            ConsumableInventory = new Dictionary<int, ValueStat>();
            ConsumableAllianceStoreInventory = new Dictionary<int, ValueStat>();
            ConsumableAllianceCatalogWishInventory = new Dictionary<int, List<long>>();

            this.Listeners()
                .Add<ServerInventoryUpdatedEvent>(OnServerInventoryUpdatedEvent)
                .Add<ServerAllianceStoreUpdatedEvent>(OnServerAllianceStoreUpdatedEvent)
                .Add<ServerAllianceCatalogUpdatedEvent>(OnServerAllianceCatalogUpdatedEvent)
                .Add<ServerAllianceLeftEvent>(OnServerAllianceLeftEvent)
                .Add<ServerDisbandedAllianceEvent>(OnServerDisbandedAllianceEvent)
                ;

            AddCheats();
        }

        public void PostAwakeSystem() {
        }

        private void OnDestroy() {
            // Drops the subscriptions added in AwakeSystem, so a destroyed system receives no
            // further server events.
            this.Listeners().RemoveAll();
        }
        
        /// <summary>
        /// A call to AddCheats is compiled in only when at least one of these symbols is defined,
        /// so builds without any of them register no commands.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        [Conditional("DEVELOPMENT_BUILD")]
        [Conditional("DEBUG")]
        [Conditional("FORCE_DEBUG_TOOLS")]
        private void AddCheats() {
            // Console arguments are the consumable id and then the amount; the flag true marks the
            // request as an add.
            CommandHandlers.RegisterCommandHandler<int, int>(AddConsumableToInventory, "AddConsumableToInventory", "insert consumableWodId and then the amount");
            CommandHandlers.RegisterCommandHandler<int, int>(RemoveConsumableToInventory, "RemoveConsumableToInventory", "insert consumableWodId and then the amount");
            CommandHandlers.RegisterCommandHandler(ClearInventory, "ClearInventory");
            CommandHandlers.RegisterCommandHandler(AddAllConsumablesToInventory, "AddAllConsumablesToInventory");
        }

        private static void AddConsumableToInventory(int consumableId, int amount) {
            var quantities = new List<Quantity>(){new Quantity(){WodId = consumableId, Amount = amount}};
            EventsManager.SendEvent(new InventoryCheatEvent().Set(quantities, true, InventoryType.InventoryConsumable));
        }
        private static void RemoveConsumableToInventory(int consumableId, int amount) {
            var quantities = new List<Quantity>(){new Quantity(){WodId = consumableId, Amount = amount}};
            // Same request as the add command, but with the add flag false, which marks it as a
            // removal.
            EventsManager.SendEvent(new InventoryCheatEvent().Set(quantities, false, InventoryType.InventoryConsumable));
        }
        private static void ClearInventory() {
            // Sends no quantities; the fourth argument sets the clear flag instead.
            EventsManager.SendEvent(new InventoryCheatEvent().Set(null, true, InventoryType.InventoryConsumable, true));
        }
        private static void AddAllConsumablesToInventory() {
            var consumableWods = Systems.Get<ConsumablesSystem>().ConsumablesMetadata.Consumables;
            List<Quantity> wodsToBeAdded = new List<Quantity>();
            for (int i = 0; i < consumableWods.Length; i++) {
                // One of every consumable in the metadata; for example, three defined consumables
                // yield three Quantity entries of amount 1.
                wodsToBeAdded.Add(new Quantity(){WodId = consumableWods[i].Id, Amount = 1});
            }
            EventsManager.SendEvent(new InventoryCheatEvent().Set(wodsToBeAdded, true, InventoryType.InventoryConsumable));
            
        }

        private void OnServerInventoryUpdatedEvent(ServerInventoryUpdatedEvent eventData) {
            // Clearing first makes the server message the whole inventory, so ids missing from it
            // disappear. A repeated id keeps the later stat.
            ConsumableInventory.Clear();
            
            for (int i = 0; i < eventData.ConsumableInventory.Count; i++) {
                ConsumableInventory[eventData.ConsumableInventory[i].Id] = eventData.ConsumableInventory[i];
            }
            // The event carries this dictionary itself, so listeners also see later edits from
            // AddConsumableById or from the next refresh.
            EventsManager.SendEvent(new PlayerInventoryUpdatedEvent().Set(ConsumableInventory));
        }

        private void OnServerAllianceStoreUpdatedEvent(ServerAllianceStoreUpdatedEvent eventData) {
            ConsumableAllianceStoreInventory.Clear();
            
            for (int i = 0; i < eventData.ConsumableAllianceStore.Count; i++) {
                // Entries whose value casts to 0 are skipped, so this map holds only stocked
                // items. The player map, by contrast, keeps zero entries.
                if ((int)eventData.ConsumableAllianceStore[i].Value != 0) {
                    ConsumableAllianceStoreInventory[eventData.ConsumableAllianceStore[i].Id] = eventData.ConsumableAllianceStore[i];
                }
            }
            EventsManager.SendEvent(new AllianceStoreUpdatedEvent().Set(ConsumableAllianceStoreInventory));
        }

        private void OnServerAllianceCatalogUpdatedEvent(ServerAllianceCatalogUpdatedEvent eventData) {
            ConsumableAllianceCatalogWishInventory.Clear();
            for (int i = 0; i < eventData.ConsumableAllianceCalatlog.Count; i++) {
                // Stores the message's member id list as is; the length of that list is what
                // GetWishedAmountForConsumable reports.
                ConsumableAllianceCatalogWishInventory[eventData.ConsumableAllianceCalatlog[i].ItemWodId] = eventData.ConsumableAllianceCalatlog[i].MemberIdsWishedItem;
            }
            EventsManager.SendEvent(new AllianceCatalogUpdatedEvent().Set(ConsumableAllianceCatalogWishInventory));
        }
        
        private void OnServerAllianceLeftEvent(ServerAllianceLeftEvent eventData) {
            // Listeners are not notified; the dictionaries they received in earlier events are now
            // empty.
            ConsumableAllianceCatalogWishInventory.Clear();
            ConsumableAllianceStoreInventory.Clear();
        }
        
        private void OnServerDisbandedAllianceEvent(ServerDisbandedAllianceEvent eventData) {
            // Same clearing as when the player leaves an alliance.
            ConsumableAllianceCatalogWishInventory.Clear();
            ConsumableAllianceStoreInventory.Clear();
        }

        /// <summary>
        /// Returns a list of all consumables from type available in the player's inventory
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<ValueStat> GetAvailableConsumablesOfType(ConsumableType type) {
            List<ValueStat> result = new List<ValueStat>();
            var consumablesSys = Systems.Get<ConsumablesSystem>();
            foreach (var key in ConsumableInventory.Keys) {
                // ConsumablesSystem checks the type using the stat's own id; the result order
                // follows dictionary enumeration.
                if (consumablesSys.IsConsumableOfType(ConsumableInventory[key].Id, type)) {
                    result.Add(ConsumableInventory[key]);
                }
            }
            
            return result;
        }

        /// <summary>
        ///     Get's how many of this consumable are in the player's or his alliance's inventory.
        ///     In case of an error it will return 0 .
        /// </summary>
        public int GetConsumableCountById(int consumableId, int storeId = 0) {
            // A storeId of 0 (the default) or the player store id reads the player map; any other
            // id reads the alliance store. For example, GetConsumableCountById(12) returns the
            // player's count of item 12, or 0 if it is absent.
            bool isPlayerStore = (storeId == Systems.Get<ConsumablesSystem>().PlayerStoreId || storeId == 0);
            if (isPlayerStore) {
                if (ConsumableInventory.ContainsKey(consumableId)) {
                    return (int)ConsumableInventory[consumableId].Value;
                }
            }
            else {
                if (ConsumableAllianceStoreInventory.ContainsKey(consumableId)) {
                    return (int)ConsumableAllianceStoreInventory[consumableId].Value;
                }
            }
            // Why does this return a default of 0 if the dictionary does not contains the key? Because it actually means you have a 0 of this item...
            return 0;
        }
        

        public List<int> GetInventoryConsumables(int storeId) {
            // Unlike GetConsumableCountById, this does not treat a storeId of 0 as the player
            // store unless PlayerStoreId itself is 0.
            if (storeId == Systems.Get<ConsumablesSystem>().PlayerStoreId) {
                return ConsumableInventory.Keys.ToList<int>();
            }
            return ConsumableAllianceStoreInventory.Keys.ToList<int>();
        }

        public void AddConsumableById(int consumableId, int amount) {
            if (ConsumableInventory.ContainsKey(consumableId)) {
                // Changes only the local copy and sends no event, and the next server inventory
                // update replaces it. With item 3 at 2, adding 5 gives 7; a negative amount
                // subtracts.
                ConsumableInventory[consumableId].Value += amount;
            } else {
                // An unknown id gets a new stat whose value is the amount.
                ConsumableInventory[consumableId] = new ValueStat() { Id = consumableId, Value = amount};
            }
        }

        public int GetWishedAmountForConsumable(int consumableId) {
            List<long> wishedMemberIds;
            if (ConsumableAllianceCatalogWishInventory.TryGetValue(consumableId, out wishedMemberIds)) {
                // Number of members who wished for the item; an item with no catalog entry counts
                // as 0.
                return wishedMemberIds.Count;
            }
            return 0;
        }

        public bool HasVoted(int consumableId) {
            List<long> wishedMemberIds;
            if (ConsumableAllianceCatalogWishInventory.TryGetValue(consumableId, out wishedMemberIds)) {
                // True when the current player's id is among those members.
                return wishedMemberIds.Contains(Systems.Get<AccountSystem>().PlayerId);
            }
            return false;
        }
    }
} // ElroRia.Moonshots.Millenium.Consumables
