/*
 * Hospital version of the building header. It first lets the base header finish initializing, and
 * only then spawns a HospitalCapacityBar with no parameters. It also rebuilds the task list
 * whenever hospitalized units change. The event handler is added and removed alongside the base
 * listeners, so it is registered only while the base listeners are.
 */
using ElroRia.Millenium.Buildings.Widgets;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Units.Widgets.Hospital
{
    public class HospitalBuildingHeader : BuildingHeader
    {
        [SerializeField] [SlotConstrain(typeof(HospitalCapacityBar))] protected SlotContent CapacityBar;

        protected override IPromise InitializeData()
        {
            // Sequence rather than All: the capacity bar is spawned only after the base
            // initialization promise resolves.
            return Promise.Sequence(
                        () => base.InitializeData(),
                        () => SpawnContentInLayout(CapacityBar, null));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            EventsManager.AddListener<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            EventsManager.RemoveListener<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent);
        }

        protected void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent eventData)
        {
            RefreshTaskList();
        }

        protected override string SecondaryTask => "HOSPITAL";
        protected override int MaxVisibleTasksBeforeHidingDescription => 1;
    }
}
