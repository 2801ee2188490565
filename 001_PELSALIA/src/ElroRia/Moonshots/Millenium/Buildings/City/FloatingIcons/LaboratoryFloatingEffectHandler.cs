/*
 * Floating-icon handler for the laboratory. It gives the base handler the research task key and
 * the Research icon type, and re-runs UpdateData on every research update event, on top of the
 * base listeners.
 */
using ElroRia.Millenium.Research.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    /// <summary>
    /// Handles the different floating-icons needed for a Laboratory building (depending of which tasks is done)
    /// </summary>
    public sealed class LaboratoryFloatingEffectHandler : BuildingFloatingEffectHandler
    {
        #region Properties

        protected override string SecondaryTaskToCheck => "RESEARCH";

        protected override FloatingActionType SecondaryTaskFloatingActionType => FloatingActionType.Research; 

        #endregion

        #region Listeners
        protected override void AddListeners()
        {
            base.AddListeners();
            // base.AddListeners runs first so the inherited subscriptions stay in place.
            this.Listeners().Add<ResearchUpdatedEvent>(OnResearchUpdatedEvent);
        }

        private void OnResearchUpdatedEvent(ResearchUpdatedEvent researchUpdatedEvent)
        {
            UpdateData();
        }
        #endregion
    }
}
