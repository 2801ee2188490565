/*
 * Behavior tree condition that succeeds when the player owns at least one unit whose class matches
 * the referenced characteristic. It scans the raw unit list and returns on the first matching unit
 * that is owned.
 */
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Units;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Units")]
    [TaskDescription("Indicates if the player has any units of the given characteristic type")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Unit.png")]
    public class HasUnitsOfType : Conditional
    {
        [Tooltip("Reference to unit characteristic to count the amount of unit type owned by player")]
        public WodIdAsset InputUnitCharacteristicType;

        private UnitsSystem _unitsSystem;

        public override void OnAwake()
        {
            _unitsSystem = Systems.Get<UnitsSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            var rawUnitList = _unitsSystem.GetRawUnitList();

            for (int i = 0; i < rawUnitList.Count; i++)
            {
                var unitWod = rawUnitList[i];
                // The class is tested first, so owned counts are looked up only for units of that
                // class. A matching unit with none owned lets the scan go on, and an empty list
                // fails.
                if (unitWod.TargetClassWodId == InputUnitCharacteristicType.Id
                    && _unitsSystem.GetOwnedCount(unitWod.Id) > 0)
                {
                    return TaskStatus.Success;
                }
            }

            return TaskStatus.Failure;
        }
    }
}
