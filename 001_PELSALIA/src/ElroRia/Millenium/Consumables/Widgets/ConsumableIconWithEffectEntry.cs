/*
 * Adds a label with the consumable's localized effect value to the icon entry. InitializeData
 * fills the label text only when a consumable exists for the item id, then spawns the label
 * alongside the base slots. SetConsumable refreshes the base images first and then rewrites the
 * label.
 */
using UnityEngine;
using UnityEngine.UI;
using PELSALIA.Millennium;
using ElroRia.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class ConsumableIconWithEffectEntry : ConsumableIconEntry
    {
        #region Private Serialized Fields
        
        [SerializeField] [SlotConstrain(typeof (LabelWidget))]
        protected LabelSlotContent EffectValue;

        [SerializeField] private ScriptableString _section;
        
        #endregion
        
        protected override IPromise InitializeData()
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            if (consumablesSystem.GetConsumableByWod(Model.ItemId) != null)
            {
                // For an id with no consumable, the label spawns with whatever text its parameters
                // already held.
                EffectValue.Parameters.LocalizedText = consumablesSystem.GetLocalizedEffectValue(Model.ItemId, _section.Data);
            }
            
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(EffectValue, EffectValue.Parameters)
            );
        }

        public override void SetConsumable(int consumableId)
        {
            base.SetConsumable(consumableId);
            
            // Reads Model.ItemId, which base.SetConsumable has just set to consumableId.
            EffectValue.As<LabelWidget>().SetText(Systems.Get<ConsumablesSystem>().GetLocalizedEffectValue(Model.ItemId, _section.Data));
        }
    }
}
