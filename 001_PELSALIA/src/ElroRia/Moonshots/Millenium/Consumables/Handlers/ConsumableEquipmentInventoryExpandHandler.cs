/*
 * Handles the inventory expand consumable type. SetGameConfig must run first, because it indexes
 * the metadata's expand entries by id into the dictionary that every other lookup reads. The
 * effect value, display value and localization methods fall back to the base handler when an id is
 * missing, but GetItemWod does not. OpenUseCraftingInventoryExpandDialog picks the first
 * purchasable consumable of this type and opens the simple use screen, optionally with a warning.
 */
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using PELSALIA.Millennium;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableEquipmentInventoryExpandHandler : ConsumableHandler
    {
        #region Attributes
            [UnityEngine.SerializeField]
            private LocalizationKey _inventoryExpandWarningLocId;

            [UnityEngine.SerializeField]
            private AssetReference _simpleUseScreen;

            private Dictionary<int, EquipmentInventoryExpandWod> _items;
        #endregion

        public override void SetGameConfig(ConsumablesMetadata config)
        {
            EquipmentInventoryExpandWod[] wodArray = config.ConsumableEquipmentInventoryExpands;
            // Each call replaces the dictionary, with its capacity preset to the array length. Add
            // throws ArgumentException on a duplicate id, so two entries that share an id abort
            // the setup.
            _items = new Dictionary<int, EquipmentInventoryExpandWod>(wodArray.Length);

            for (var i = 0; i < wodArray.Length; i++)
            {
                EquipmentInventoryExpandWod item = wodArray[i];
                _items.Add(item.Id, item);
            }
        }

        /// <summary>
        /// This is an indexer lookup, so an unknown id, or a call made before SetGameConfig, throws
        /// instead of falling back.
        /// </summary>
        public EquipmentInventoryExpandWod GetItemWod(int id)
        {
            return _items[id];
        }

        public override ConsumableType Type
        {
            get { return ConsumableType.InventoryExpand; }
        }

        protected override bool HasPrimaryEffectValue => true;

        public override double GetPrimaryEffectValue(int consumableSpecificId)
        {
            EquipmentInventoryExpandWod item;

            return _items.TryGetValue(consumableSpecificId, out item) 
                ? item.PrimaryEffect.Value 
                : base.GetPrimaryEffectValue(consumableSpecificId);
        }

        protected override double GetDisplayPrimaryEffectValue(int consumableSpecificId)
        {
            EquipmentInventoryExpandWod item;
            // The out value stays null when the id is missing, and the null check below relies on
            // that to choose the fallback.
            _items.TryGetValue(consumableSpecificId, out item);

            if (item != null)
            {
                StatFormattingHelper helper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;

                return helper.GetDisplayValue(item.PrimaryEffect.Value, item.PrimaryEffect.TargetStatWodId);
            }
            else
            {
                // The fallback returns the base display value.
                return base.GetDisplayPrimaryEffectValue(consumableSpecificId);
            }
        }

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId)
        {
            EquipmentInventoryExpandWod item;

            return _items.TryGetValue(consumableSpecificId, out item) 
                ? item.PrimaryEffect.Format() 
                : base.GetPrimaryEffectLocaKey(consumableSpecificId);
        }

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId, string section)
        {
            EquipmentInventoryExpandWod item;

            return _items.TryGetValue(consumableSpecificId, out item) 
                ? item.Format(section) 
                : base.GetPrimaryEffectLocaKey(consumableSpecificId, section);
        }

        public void OpenUseCraftingInventoryExpandDialog(bool showWarning)
        {
            List<int> consumables = ConsumablesSystem.GetConsumablesByType(
                ConsumableType.InventoryExpand,
                ConsumablesSystem.ConsumableSource.CanBePurchasedByPlayer);

            // Index 0 is taken, so the list must hold at least one purchasable consumable. The
            // warning key is passed only when showWarning is true, and null is passed otherwise.
            OpenUseDialiogForConsumable(consumables[0], _simpleUseScreen, showWarning ? _inventoryExpandWarningLocId : null);
        }
    }
}
