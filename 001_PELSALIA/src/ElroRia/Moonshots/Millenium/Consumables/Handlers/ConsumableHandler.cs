/*
 * Defines the shared behavior of per-type consumable handlers: each subclass reports its
 * ConsumableType, can load its own data from ConsumablesMetadata and subscribe to events, and can
 * override how a consumable is bought and used. Buying and using ends in a
 * PurchaseAndActivateConsumablesEvent, optionally routed through the currency system's
 * hard-currency action, while using from the inventory sends an ActivateConsumablesEvent; both
 * events carry a one-entry map from consumable id to amount. Tooltip text is built by resolving a
 * consumable id to its wod, passing the wod's TargetContentWodId to the subclass's effect value
 * and loca-key overrides, and formatting the results into the localized description template.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables.Events;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.Consumables.Widgets.Dialogs;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    /// <summary>
    /// Base class for consumable type handlers.
    /// 
    /// Note: Each consumable type needs its own handler if the consumable 
    /// should be usable from a store and or inventory through our standard flow.
    /// 
    /// Supply an implementation that fits your consumable type and register it 
    /// as child of the <see cref="ConsumableHandler"/> in the <see cref="ConsumablesSystem"/> game object.
    /// </summary>
    public abstract class ConsumableHandler : MoonshotsMonoBehaviour, IConsumableHandler
    {
        /// <summary>
        /// Editor-set key that GetUseFromStoreWarningLocId returns unless a subclass overrides it.
        /// </summary>
        [SerializeField] public LocalizationKey UseInSpecificFlowLocKey = default;

        private ConsumablesSystem _consumablesSystem;

        public abstract ConsumableType Type { get; }

        /// <summary>
        /// Resolved from Systems on first access and cached in _consumablesSystem, so later calls
        /// reuse the same instance instead of looking it up again.
        /// </summary>
        protected ConsumablesSystem ConsumablesSystem => _consumablesSystem != null ? _consumablesSystem : (_consumablesSystem = Systems.Get<ConsumablesSystem>());

        public virtual void SetGameConfig(ConsumablesMetadata config)
        {
        }

        public virtual void AddListeners()
        {
            // Add here if your handler should be able to listen to events.
        }

        public virtual void RemoveListeners()
        {
            // Add here if your handler should be able to listen to events.
        }

        /// <summary>
        /// Default of -1 for types with no comparison target; the pack handler returns the resource
        /// wod id that its pack grants.
        /// </summary>
        public virtual int GetCompareTargetContentId(int consumableSpecificId) => -1;
        
        /// <summary>
        /// While this is false, the localized primary effect methods return an empty string and
        /// never call the value or loca-key overrides.
        /// </summary>
        protected virtual bool HasPrimaryEffectValue => false;

        public virtual double GetPrimaryEffectValue(int consumableSpecificId) => 0;

        /// <summary>
        /// Hook for subclasses whose displayed number differs from the raw effect value; by default
        /// the raw value is shown.
        /// </summary>
        protected virtual double GetDisplayPrimaryEffectValue(int consumableSpecificId) => GetPrimaryEffectValue(consumableSpecificId);

        protected virtual string GetPrimaryEffectLocaKey(int consumableSpecificId) => string.Empty;

        protected virtual string GetPrimaryEffectLocaKey(int consumableSpecificId, string section) => string.Empty;
        
        /// <summary>
        /// Works like HasPrimaryEffectValue but gates the secondary effect text, which fills the
        /// second placeholder of the description.
        /// </summary>
        protected virtual bool HasSecondaryEffectValue => false;

        protected virtual double GetSecondaryEffectValue(int consumableSpecificId) => 0;

        protected virtual double GetDisplaySecondaryEffectValue(int consumableSpecificId) => GetSecondaryEffectValue(consumableSpecificId);

        protected virtual string GetSecondaryEffectLocaKey(int consumableSpecificId) => string.Empty;

        protected virtual string GetSecondaryEffectLocaKey(int consumableSpecificId, string section) => string.Empty;

        public virtual LocalizationKey GetUseFromStoreWarningLocId() => UseInSpecificFlowLocKey;

        public virtual LocalizationKey GetUseFromInventoryWarningLocId() => null;

        /// <summary>
        /// Without hard currency the event is sent at once; with it, the event is sent only from
        /// the callback handed to TryHardCurrencyAction, so the currency system decides whether and
        /// when the purchase goes ahead.
        /// </summary>
        public virtual void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            if (shouldTryForHardCurrency)
            {
                Systems.Get<CurrencySystem>().TryHardCurrencyAction(consumableId, amount, () => 
                {
                    EventsManager.SendEvent(new PurchaseAndActivateConsumablesEvent().Set(new Dictionary<int, int> {{consumableId, amount}}));
                }, HardCurrencyActionType.BuyAndUseConsumable);
            }
            else
            {
                EventsManager.SendEvent(new PurchaseAndActivateConsumablesEvent().Set(new Dictionary<int, int> {{consumableId, amount}}));
            }
        }

        public virtual void UseConsumableFromInventory(int consumableId, int amount)
        {
            EventsManager.SendEvent(new ActivateConsumablesEvent().Set(new Dictionary<int, int> {{consumableId, amount}}));
        }

        /// <summary> 
        /// Using a warning loca key will override the use section.
        /// UseInSpecificFlowLocKey is a serialized field and can be set through editor.
        /// </summary>
        protected void OpenUseDialiogForConsumable(int consumableId, AssetReference screen, LocalizationKey warning = null)
        {
            // Only an owned count above zero selects the inventory path; a count of zero switches
            // both the callback and the action type to buy-and-use.
            bool enoughAmount = Systems.Get<InventorySystem>().GetConsumableCountById(consumableId) > 0;

            // Both callbacks ignore the amount the dialog passes in and act on exactly one
            // consumable; the buy path passes false, so it skips the hard-currency step.
            var noInventoryCallback = new Action<int>((int amount)=>
            {
                BuyAndUseConsumable(consumableId, 1, false);
            });
            var inventoryCallback = new Action<int>((int amount)=>
            {
                UseConsumableFromInventory(consumableId, 1);
            });

            var callback = enoughAmount ? inventoryCallback : noInventoryCallback;
            ConsumableEntry.ActionType actionType = enoughAmount ? ConsumableEntry.ActionType.Use : ConsumableEntry.ActionType.BuyAndUse;
            var parameter = new ConsumableUseDialogParameters().Set(callback, actionType, consumableId, ConsumablesSystem.PlayerStoreId, warning);
            // The dialog is opened by asset name through an event, so the selected callback runs
            // only when the dialog invokes it.
            EventsManager.SendEvent(new OpenDialog().Set(screen.AssetName, parameter));
        }

        //================================ Tooltip Effect Section
        public virtual string GetLocalizedPrimaryEffectValue(int consumableId)
        {
            if (HasPrimaryEffectValue)
            {
                // The effect overrides are keyed by the wod's TargetContentWodId, not the
                // consumable id; for a pack consumable this is the pack id that the pack handler
                // looks up in its dictionary.
                int targetId = ConsumablesSystem.GetConsumableByWod(consumableId).TargetContentWodId;
                return Systems.Get<MillenniumLocalizationSystem>().FormattedNumber(GetDisplayPrimaryEffectValue(targetId), GetPrimaryEffectLocaKey(targetId));
            }
            return string.Empty;
        }

        public virtual string GetLocalizedPrimaryEffectValue(int consumableId, string section)
        {
            if (HasPrimaryEffectValue)
            {
                var localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
                int targetId = ConsumablesSystem.GetConsumableByWod(consumableId).TargetContentWodId;
                // Same as the one-argument version, except that the section is passed on to the
                // section-aware loca-key override.
                return localizationSystem.FormattedNumber(GetDisplayPrimaryEffectValue(targetId), GetPrimaryEffectLocaKey(targetId, section));
            }
            return string.Empty;
        }

        public virtual string GetLocalizedSecondaryEffectValue(int consumableId)
        {
            if (HasSecondaryEffectValue)
            {
                int targetId = ConsumablesSystem.GetConsumableByWod(consumableId).TargetContentWodId;
                // Mirrors the primary path, using the secondary value and loca-key overrides for
                // the same target id.
                return Systems.Get<MillenniumLocalizationSystem>().FormattedNumber(GetDisplaySecondaryEffectValue(targetId), GetSecondaryEffectLocaKey(targetId));
            }
            return string.Empty;
        }
        public virtual string GetLocalizedSecondaryEffectValue(int consumableId, string section)
        {
            if (HasSecondaryEffectValue)
            {
                var localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
                int targetId = ConsumablesSystem.GetConsumableByWod(consumableId).TargetContentWodId;
                return localizationSystem.FormattedNumber(GetDisplaySecondaryEffectValue(targetId), GetSecondaryEffectLocaKey(targetId, section));
            }
            return string.Empty;
        }

        public virtual string GetLocalizedDescription(int consumableId)
        {
            ConsumableWod wod = ConsumablesSystem.GetConsumableByWod(consumableId);
            // An unknown id gives an empty description.
            if (wod != null)
            {
                // The template is the localized text of the Description affix applied to the wod's
                // name; its {0} receives the primary effect text and {1} the secondary, and each
                // is empty when the handler has no such value.
                string effect = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Description.Format(wod.Name));
                return string.Format(effect, GetLocalizedPrimaryEffectValue(consumableId), GetLocalizedSecondaryEffectValue(consumableId));
            }
            return string.Empty;
        }

        public virtual string GetLocalizedDescription(int consumableId, string section)
        {
            ConsumableWod wod = ConsumablesSystem.GetConsumableByWod(consumableId);
            if (wod != null)
            {
                string effect = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Description.Format(wod.Name));
                // Section variant: same template, with both effect strings built through the
                // section-aware loca keys.
                return string.Format(effect, GetLocalizedPrimaryEffectValue(consumableId, section), GetLocalizedSecondaryEffectValue(consumableId, section));                
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Reads the wod's ActivableInInventory flag; subclasses can add conditions, as the
        /// alliance rename handler does.
        /// </summary>
        public virtual bool IsUsableInInventory(int consumableId) => ConsumablesSystem.GetConsumableByWod(consumableId).ActivableInInventory;
    }
}
