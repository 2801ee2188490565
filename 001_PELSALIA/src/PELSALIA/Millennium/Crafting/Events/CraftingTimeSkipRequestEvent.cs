/*
 * Requests shortening a crafting task; CraftingTask fills either the Consumables map with
 * PurchaseAndUse, or UseHardCurrency with Consumables left null.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Metadata;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Equipment;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingTimeSkipRequestEvent : GameEvent
    {
        public long TaskId;
        public Dictionary<int, int> Consumables;
        public bool PurchaseAndUse;
        public bool UseHardCurrency;
    }
}
