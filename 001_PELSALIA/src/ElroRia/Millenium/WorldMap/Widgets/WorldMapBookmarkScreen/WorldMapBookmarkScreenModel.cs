/*
 * Parameters type for the bookmark screen that adds nothing to ScreenParameters.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets.WorldMapBookmarkScreen {
    public class WorldMapBookmarkScreenModel : ScreenParameters
    {
        public WorldMapBookmarkScreenModel()
        {

        }
    }
}
