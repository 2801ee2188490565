namespace ElroRia.Millenium.WorldMap.Widgets.Events
{
    using PELSALIA.Millennium;
    using Moonshots.Shared;
    
    /// <summary>
    /// Called when player whishes to close the Infobox
    /// </summary>
    public class CloseInfoBoxEvent : GameEvent
    {
        
    }
        
    /// <summary>
    /// Called when infobox has closed
    /// </summary>
    public class InfoBoxClosedEvent : GameEvent
    {
    }

    /// <summary>
    /// Raised once the info box has opened.
    /// </summary>
    public class InfoBoxOpenedEvent : GameEvent
    {
        
    }
    
    /// <summary>
    /// Carries the widget slot to spawn and the model that fills it.
    /// </summary>
    public class InfoBoxSpawnEvent : GameEvent
    {
        public SlotContent InfoBoxWidget;
        public InfoBoxParameters Model;

        /// <summary>
        /// Fluent setter that returns this so the call can be chained after construction.
        /// </summary>
        public InfoBoxSpawnEvent Set(SlotContent infoBoxWidget, InfoBoxParameters model)
        {
            InfoBoxWidget = infoBoxWidget;
            Model = model;
            return this;
        }
    }
}
