/*
 * Carries the alliance id and an optional button callback. AllianceScreenHeader uses the id to
 * look up the alliance and the callback for its join/apply button.
 */
namespace ElroRia.Millenium.Alliance.Widgets
{
    using System;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Parameters definition.
    /// </summary>
    public class AllianceScreenHeaderParameters : WidgetParameters
    {
        public long AllianceId;

        public Action OnAction;

        public AllianceScreenHeaderParameters(long allianceId, Action onAction = null)
        {
            AllianceId = allianceId;
            OnAction = onAction;
        }

        /// <summary>
        /// Leaves the id at 0 and OnAction null.
        /// </summary>
        public AllianceScreenHeaderParameters()
        {
            AllianceId = 0;
        }
    }
}
