using System.Collections.Generic;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.MarchSpeedUp
{
    /// <summary>
    /// The speed-up screen the march helper opens for one march: the march's task above the
    /// active march boosts, used from the inventory or bought and used on that march.
    /// </summary>
    public class MarchSpeedUpScreen : ConsumableUseScreen<MarchSpeedUpScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(MarchSpeedUpScreenTaskWidget))]
        protected SlotContent UseProgression;

        protected override IPromise InitializeData()
        {
            return base.InitializeData().Then<Widget>(() => SpawnContentInLayout(UseProgression, new TaskWidgetModel(Systems.Get<MillenniumTaskSystem>().GetMarchTask(Model.MarchId))));
        }

        protected override List<int> GetConsumables(ConsumablesSystem.ConsumableSource canBeBought)
        {
            return Systems.Get<ConsumablesSystem>().GetConsumablesByType(ConsumableType.ActiveMarchBoosts, canBeBought);
        }

        protected override void UseConsumable(int consumableId, int amount, bool isFromInventory)
        {
            Systems.Get<ConsumablesSystem>().GetHandler<ConsumableActiveMarchBoostHandler>().UseMarchSpeedUpConsumable(consumableId, amount, Model.MarchId, !isFromInventory);
        }
    }
}
