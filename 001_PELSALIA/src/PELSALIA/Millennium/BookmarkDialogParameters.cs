/*
 * Carries the map coordinates a bookmark dialog works on, plus the optional confirm, secondary and
 * cancel callbacks handed to the base dialog parameters.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class BookmarkDialogParameters : DialogParameters
    {
        public BookmarkDialogParameters(WorldMapCoordinates worldMapCoordinates, System.Action affirmitive = null, System.Action secondary = null, System.Action negative = null) : base(affirmitive, secondary, negative)
        {
            WorldMapCoordinates = worldMapCoordinates;
        }

        public BookmarkDialogParameters()
        {
            // With no coordinates given, the dialog points at 0, 0, 0.
            WorldMapCoordinates = new WorldMapCoordinates(0, 0, 0);
        }

        public WorldMapCoordinates WorldMapCoordinates { get; set; }
    }
}
