/*
 * Carries the tile coordinates a bookmark dialog works on, plus the optional affirmative,
 * secondary and negative callbacks, which are passed on to DialogParameters. The parameterless
 * constructor uses coordinates (0, 0, 0).
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs
{
    public class BookmarkDialogParameters : DialogParameters
    {
        public BookmarkDialogParameters(WorldMapCoordinates worldMapCoordinates, Action affirmitive = null,
            Action secondary = null, Action negative = null)
            : base(affirmitive, secondary, negative)
        {
            WorldMapCoordinates = worldMapCoordinates;
        }

        public BookmarkDialogParameters()
        {
            WorldMapCoordinates = new WorldMapCoordinates(0, 0, 0);
        }

        public WorldMapCoordinates WorldMapCoordinates { get; set; }
    }
}
