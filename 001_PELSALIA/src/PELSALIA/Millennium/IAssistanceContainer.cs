using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Assistance container which class's can implement and get an automated assistance popup.
    /// </summary>
    public interface IAssistanceContainer
    {
        /// <summary>
        /// Name of container, internal use only.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Whether the assistance should be displayed in the catalog.
        /// </summary>
        bool ShouldDisplayInCatalog { get; }

        /// <summary>
        /// Show the assistance.
        /// </summary>
        /// <param name="onAssitanceShownCallback">Callbeck when assistance is close..</param>
        void ShowAssistance(Action<AssistanceClosedReason> onAssitanceShownCallback = null);

        /// <summary>
        /// Gets all the steps to go through in the assistance.
        /// </summary>
        IAssistanceStep[] GetAllAssistanceSteps();

        /// <summary>
        /// Gets the title to display at top of assistance screen, or null to use default display title.
        /// </summary>
        LocalizationKey GetTitle();
    }
}
