/*
 * Turns a list of protobuf HospitalsTask messages into HospitalTask objects, keeping their order.
 * Each task's id, units list, duration and help flag are copied across. An empty input gives an
 * empty list.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium
{
	public static class ProtoCombatAssetsExtensions
	{
		public static List<HospitalTask> ToHospitalsTaskList(this List<HospitalsTask> protobufTasks)
		{
			var hospitalTasks = new List<HospitalTask>();
			
			for (int i = 0; i < protobufTasks.Count; i++)
			{
				var hospitalTask = protobufTasks[i];
				
				// The protobuf UnitsList is handed to the HospitalTask constructor as is.
				hospitalTasks.Add(new HospitalTask(hospitalTask.Id, hospitalTask.UnitsList, hospitalTask.TaskDuration, hospitalTask.CanRequestHelp));
			}

			return hospitalTasks;
		}
	}
}
