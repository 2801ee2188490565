/*
 * Builds a time skip command for the building task that is closest to expiring, taking its slot id
 * from the task system.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.Network.Commands;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class ScriptableConstructionTimeSkipCommand : ScriptableCommand
    {
        private long GetTaskid()
        {
            var task = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING");
            return (task is IBuildingTask it ? it.UniqueIdPerType : 0);
        }

        private int GetSlotId()
        {
            var task = Systems.Get<ITaskSystem>().GetClosestTaskToExpireByType("BUILDING");
            // Falls back to slot 0 when the closest task is missing or is not an IBuildingTask.
            return (task is IBuildingTask it ? it.WodSlotId : 0);
        }

        override public IClientServerCommand GetCommand()
        {
            return new ConstructionTimeSkipCommand(this.GetSlotId(), null, true, false);
        }
    }
}
