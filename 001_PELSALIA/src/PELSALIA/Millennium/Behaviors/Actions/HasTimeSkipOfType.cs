/*
 * Behavior tree condition that succeeds when the inventory holds at least one time skip consumable
 * whose type is among the configured types. It first turns the configured types into a set of type
 * ids from the consumables metadata. It then walks every time skip consumable from any source,
 * resolves each one's time skip resource to read its type id, and checks both set membership and
 * the owned count.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using PELSALIA.Millennium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Consumables")]
    [TaskDescription("Indicates if the user has any time skip of the given type in his inventory")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Consumables.png")]
    public class HasTimeSkipOfType : Conditional
    {
        /// <summary>
        /// Matching any one of these types is enough; an empty array gives an empty id set, and the
        /// task then fails.
        /// </summary>
        public SharedTimeSkipType[] InputTimeSkipTypes;

        private ConsumablesSystem _consumablesSystem;
        private InventorySystem _inventorySystem;

        public override void OnStart()
        {
            _consumablesSystem = Systems.Get<ConsumablesSystem>();
            _inventorySystem = Systems.Get<InventorySystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var typesWodIds = GetTimeSkipTypeWodIds(_consumablesSystem, InputTimeSkipTypes);

            var timeSkipWodIds = _consumablesSystem.GetConsumablesByType(ConsumableType.TimeSkip, ConsumablesSystem.ConsumableSource.AnySource);

            for (int i = 0; i < timeSkipWodIds.Count; i++)
            {
                var timeSkipWodId = timeSkipWodIds[i];
                var timeSkipWod = _consumablesSystem.GetConsumableByWod(timeSkipWodId);
                // Each consumable points through TargetContentWodId to its time skip resource, and
                // that resource holds the type id compared against the set.
                var timeSkipResourceWod = _consumablesSystem.GetTimeSkipByWodId(timeSkipWod.TargetContentWodId);

                // Membership is tested first, so inventory is queried only for matching types. A
                // matching type with a count of zero does not count.
                var userHasTimeSkip = typesWodIds.Contains(timeSkipResourceWod.TypeWodId)
                                      && _inventorySystem.GetConsumableCountById(timeSkipWodId) > 0;
                if (userHasTimeSkip)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }

        /// <summary>
        /// Collects the metadata type ids whose TypeOfTimeSkip equals any input type. The break
        /// ends the inner loop at the first matching input, so duplicate inputs add nothing extra,
        /// and the HashSet keeps the later Contains lookups cheap.
        /// </summary>
        protected internal static HashSet<int> GetTimeSkipTypeWodIds(ConsumablesSystem consumablesSystem, SharedTimeSkipType[] inputTimeSkipTypes)
        {
            var typesWodIds = new HashSet<int>();
            foreach (var timeSkipTypeWod in consumablesSystem.ConsumablesMetadata.TimeSkipTypes)
            {
                for (int i = 0; i < inputTimeSkipTypes.Length; i++)
                {
                    var timeSkipType = inputTimeSkipTypes[i].Value;
                    if (timeSkipTypeWod.TypeOfTimeSkip == timeSkipType)
                    {
                        typesWodIds.Add(timeSkipTypeWod.Id);
                        break;
                    }
                }
            }

            return typesWodIds;
        }
    }
}
