using ElroRia.Millenium.UI.Widgets.Screens.Parameters;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Screen model holding the widget
    /// </summary>
    [Serializable]
    public class BuildingScreenHeaderSlotContent : SlotContent
    {
        /// <summary>
        /// Initializes the screen with the given parameters
        /// </summary>
        public BuildingScreenHeaderParameters Parameters = new BuildingScreenHeaderParameters();
    }
}
