/*
 * Conditional that succeeds as soon as any consumable of the chosen type has a positive inventory
 * count. It fetches the consumable definitions of that type and checks the inventory count of each
 * id. It returns Failure when none is held or when no consumable of the type exists.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Consumables")]
    [TaskDescription("Indicates if the user has any consumable of the given type in his inventory")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
    public class HasConsumableOfType : Conditional
    {
        public ConsumableType InputConsumableType;

        private ConsumablesSystem _consumablesSystem;
        private InventorySystem _inventorySystem;

        /// <summary>
        /// The systems are fetched on start, not on awake, so they are looked up again every time
        /// the task starts.
        /// </summary>
        public override void OnStart()
        {
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _inventorySystem = Systems.Get<InventorySystem>();
        }

        public override TaskStatus OnUpdate()
        {
            Dictionary<int, ConsumableWod> consumablesByType = _consumablesSystem.GetConsumablesOfType(InputConsumableType);

            // The loop stops at the first held consumable, so the dictionary's iteration order
            // does not change the result.
            foreach (int consumableId in consumablesByType.Keys)
            {
                int consumableCount = _inventorySystem.GetConsumableCountById(consumableId, 0);

                if (consumableCount > 0)
                {
                    return TaskStatus.Success;
                }
            }
            
            return TaskStatus.Failure;
        }
    }
}
