/*
 * Floating-icon handler for the hospital. It gives the base handler the hospital task key and the
 * Healing icon type, and calls UpdateData again whenever the hospitalized-units event fires.
 */
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    /// <summary>
    /// Handles the different floating-icons needed for a Hospital building (depending of which tasks is done)
    /// </summary>
    public sealed class HospitalFloatingEffectHandler : BuildingFloatingEffectHandler
    {
        #region Properties

        protected override string SecondaryTaskToCheck => "HOSPITAL";

        protected override FloatingActionType SecondaryTaskFloatingActionType => FloatingActionType.Healing;

        #endregion

        #region Listeners
        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<UnitsHospitalizedUpdatedEvent>(OnUnitsHospitalizedUpdatedEvent);
        }

        private void OnUnitsHospitalizedUpdatedEvent(UnitsHospitalizedUpdatedEvent eventData)
        {
            UpdateData();
        }

        /// <summary>
        /// The secondary queue counts as available only when the base check passes and at least one
        /// unit is hospitalized. The units system is queried only when the base check is true.
        /// Example: base true with 0 hospitalized gives false.
        /// </summary>
        protected override bool IsSecondaryTaskQueueAvailable()
        {
            var isAvailable = base.IsSecondaryTaskQueueAvailable();

            if (isAvailable)
            {
                isAvailable = Systems.Get<PELSALIA.Millennium.UnitsSystem>().GetHospitalizedTotalCount() > 0;
            }

            return isAvailable;
        }
        #endregion
    }
}
