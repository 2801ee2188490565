/*
 * Serializable widget parameters that record which InfoBoxButtonType a button represents.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    using System;
    
    [Serializable]
    public class InfoBoxButtonParameters : WidgetParameters
    {
        public InfoBoxButtonType ButtonType;
    }
}
