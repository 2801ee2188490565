/*
 * Event carrying a list of building tasks; Set stores the given list reference and returns the
 * instance.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class ServerConstructedBuildingEvent : ElroRia.Moonshots.Shared.GameEvent
    {
        public List<ElroRia.Moonshots.Shared.IBuildingTask> BuildTasks { get; private set; }

        public ServerConstructedBuildingEvent Set(List<ElroRia.Moonshots.Shared.IBuildingTask> buildTasks)
        {
            BuildTasks = buildTasks;
            return this;
        }
    }
}
