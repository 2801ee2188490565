/*
 * Carries a debug inventory request: which inventory to act on, whether to add or remove the
 * listed quantities, whether to clear it, and optional equipment. Set fills every property and
 * returns the same instance, so the event can be built and sent in one expression.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Player;

namespace PELSALIA.Millennium {
	public class InventoryCheatEvent : GameEvent {
        public bool InventoryAddOption { get; private set; }
        public bool ClearInventory { get; private set; }
        public InventoryType InventoryType { get; private set; }
        public List<EquipmentSpec> Equipment { get; private set; }
        public List<Quantity> Inventory { get; private set; }

        /// <summary>
        /// clearInventory defaults to false and equipment to null. InventorySystem's clear command
        /// passes null quantities with clearInventory set to true.
        /// </summary>
        public InventoryCheatEvent Set(List<Quantity> inventory, bool inventoryAddOption, InventoryType type, bool clearInventory = false, List<EquipmentSpec> equipment = null) {
            InventoryAddOption = inventoryAddOption;
            ClearInventory = clearInventory;
            InventoryType = type;
            Inventory = inventory;
            Equipment = equipment;
            return this;
        }
    }
} // PELSALIA.Millennium
