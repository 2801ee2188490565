/*
 * Hospital capacity bar. Capacity is the hospital capacity stat and Value is the total number of
 * hospitalized units; both are queried on every read. The display is redrawn through the base
 * UpdateDisplay whenever hospitalized units change or any stats update arrives.
 */
using ElroRia.Millenium.Scripts.Units.Widgets.Common;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnitsSystem = PELSALIA.Millennium.UnitsSystem;

namespace ElroRia.Millenium.Scripts.Units.Widgets.Hospital
{
    public class HospitalCapacityBar : BuildingCapacityBar
    {
        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners()
                .Add<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent)
                .Add<StatsUpdatedEvent>(OnStatsUpdated);
        }

        private void OnStatsUpdated(StatsUpdatedEvent statsUpdatedEvent)
        {
            UpdateDisplay();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll drops every handler registered through this.Listeners(), which covers both
            // handlers added in AddListeners.
            this.Listeners().RemoveAll();
        }

        protected void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent eventData)
        {
            UpdateDisplay();
        }

        protected override float Capacity
        {
            get
            {
                var statsSystem = Systems.Get<MillenniumStatsSystem>();
                // The stat value is cast to float so the base class can compute the fill ratio and
                // format the label.
                return (float)statsSystem.GetStatById(statsSystem.StatsHelper.HospitalCapacityWodId).Value;
            }  
        }

        protected override float Value
        {
            get { return Systems.Get<UnitsSystem>().GetHospitalizedTotalCount(); }  
        }
    }
}
