/*
 * Serializable widget parameters that carry which InfoBoxGroup a widget displays.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    using System;

    [Serializable]
    public class InfoBoxGroupParameters : WidgetParameters
    {
        public InfoBoxGroup Group;
    }
}
