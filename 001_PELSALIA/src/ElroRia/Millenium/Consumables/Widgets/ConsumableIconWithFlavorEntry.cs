/*
 * Adds the consumable's flavor icon to the icon entry. It spawns alongside the base slots and is
 * swapped in SetConsumable after the base images are updated.
 */
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets
{
    public class ConsumableIconWithFlavorEntry : ConsumableIconEntry
    {
        #region Private Serialized Fields

        [SerializeField] [SlotConstrain(typeof (ImageWidget))]
        protected ImageSlotContent FlavorIcon;

        #endregion

        protected override IPromise InitializeData()
        {
            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            if (consumablesSystem.GetConsumableByWod(Model.ItemId) != null)
            {
                // Without a matching consumable, the flavor slot spawns with its existing sprite
                // id.
                FlavorIcon.Parameters.SpriteId = consumablesSystem.GetFlavorIcon(Model.ItemId);
            }

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(FlavorIcon, FlavorIcon.Parameters)
            );
        }

        public override void SetConsumable(int consumableId)
        {
            base.SetConsumable(consumableId);
            // base.SetConsumable runs first, so Model.ItemId already holds the new id here.
            FlavorIcon.As<ImageWidget>().SetSprite(Systems.Get<ConsumablesSystem>().GetFlavorIcon(Model.ItemId));
        }

    }
}
