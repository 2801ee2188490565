/*
 * Converts protobuf building and building-task messages into the shared IBuilding and
 * IBuildingTask data types. Each helper has a list overload and a single-item overload, and every
 * result is returned as a new list.
 */
using Com.Elroria.Millennium.Protobuf.Building;
using System.Collections.Generic;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium
{
    public static class ProtoBuildingsExtensions
    {
        public static List<IBuilding> ToIBuildingList(this List<Com.Elroria.Millennium.Protobuf.Building.Building> buildings)
        {
            var returnList = new List<IBuilding>();
            for (var i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i];
                // The protobuf WodId becomes the building's BuildingId, and the slot id is copied
                // across unchanged.
                returnList.Add(new ElroRia.Moonshots.Millenium.Buildings.Data.Building {BuildingId = building.WodId, SlotId = building.SlotId});
            }

            return returnList;
        }

        public static List<IBuilding> ToIBuildingList(this Com.Elroria.Millennium.Protobuf.Building.Building building)
        {
            // A single message is wrapped as a one-element list, so callers can treat it the same
            // way as the list overload.
            var returnList = new List<IBuilding> {new ElroRia.Moonshots.Millenium.Buildings.Data.Building {BuildingId = building.WodId, SlotId = building.SlotId}};

            return returnList;
        }
        
        public static List<IBuildingTask> ToIBuildingTaskList(this List<BuildingTask> list)
        {
            var returnList = new List<IBuildingTask>();
            for (var i = 0; i < list.Count; i++)
            {
                var task = list[i];
                // Only the id, slot id, duration and help flag are carried into the shared task.
                returnList.Add(new ElroRia.Moonshots.Millenium.Buildings.Data.BuildingTask(task.Id, task.SlotId, task.TaskDuration, task.CanRequestHelp));
            }

            return returnList;
        }
        
        public static List<IBuildingTask> ToIBuildingTaskList(this BuildingTask task)
        {
            // A null task yields null, not an empty list.
            if (task != null) {
                return new List<IBuildingTask> {new ElroRia.Moonshots.Millenium.Buildings.Data.BuildingTask(task.Id, task.SlotId, task.TaskDuration, task.CanRequestHelp) };
            }
            return null;
        }
    }
}
