using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.UI.Widgets.Screens.Parameters
{
    /// <summary>
    /// Screen header widget model
    /// </summary>
    [Serializable]
    public class BuildingScreenHeaderParameters : WidgetParameters
    {
        /// <summary>
        /// Slot index of the building
        /// </summary>
        public int BuildingSlotId { get; private set; }

        /// <summary>
        /// Building id. Could differ from BuildingSlotId in case of a premium building
        /// </summary>
        public int BuildingId { get; private set; }

        /// <summary>
        /// Whether the description should be displayed
        /// </summary>
        public bool DisplayDescription { get; private set; }

        /// <summary>
        /// Size config of the info dialog
        /// </summary>
        public DialogSizeConfig InfoDialogSize;

        /// <summary>
        /// Sets the building slot id
        /// </summary>
        /// <returns>this instance</returns>
        public BuildingScreenHeaderParameters Set(int buildingSlotId, int buildingId = -1)
        {
            // Every call turns the description back on, so SetDisplayDescription must come after
            // Set.
            BuildingSlotId = buildingSlotId;
            DisplayDescription = true;
            // A BuildingId of -1 means no separate building id was given.
            BuildingId = buildingId;
            return this;
        }

        /// <summary>
        /// Sets the visibility of the description
        /// </summary>
        /// <param name="displayDescription">Whether the description should be visible</param>
        /// <returns>this instance</returns>
        public BuildingScreenHeaderParameters SetDisplayDescription(bool displayDescription)
        {
            DisplayDescription = displayDescription;
            return this;
        }
    }
}
