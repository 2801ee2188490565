/*
 * Screen parameters naming the building slot a screen works on, along with which tab to open. Set
 * also resets TimedActionShouldCloseScreen to true, so SetTimedActionShouldCloseScreen must be
 * called after Set for a false value to stay.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.Parameters
{
	public class BuildingScreenParameters : ScreenWithTabsParameters
	{
		public int BuildingSlotId { get; set; }
        public bool TimedActionShouldCloseScreen { get; private set; }

		public BuildingScreenParameters Set(int buildingSlotId, string tabToOpenId = null, object tabToOpenParameters = null)
		{
			Set(tabToOpenId, tabToOpenParameters);
			BuildingSlotId = buildingSlotId;
            TimedActionShouldCloseScreen = true;
			return this;
		}

        public BuildingScreenParameters SetTimedActionShouldCloseScreen(bool timedActionShouldCloseScreen)
        {
            TimedActionShouldCloseScreen = timedActionShouldCloseScreen;
            return this;
        }
	}
}
