/*
 * Screen parameters that add the id of the building to construct to the slot id and tab choice;
 * Set fills the base fields first and then the building id, and returns itself so calls can be
 * chained.
 */
namespace ElroRia.Millenium.Buildings.Widgets.Parameters
{
    public class BuildingConstructionScreenParameters : BuildingScreenParameters
    {
        public int BuildingId { get; set; }

        public BuildingConstructionScreenParameters Set(int buildingSlotId, int buildingId, string tabToOpenId = null, object tabToOpenParameters = null)
        {
            Set(buildingSlotId, tabToOpenId, tabToOpenParameters);
            BuildingId = buildingId;
            return this;
        }
    }
}
