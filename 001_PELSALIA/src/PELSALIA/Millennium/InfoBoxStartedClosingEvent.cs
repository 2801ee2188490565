namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;
    
    /// <summary>
    /// Called when the infobox has started to exit
    /// </summary>
    public class InfoBoxStartedClosingEvent : GameEvent
    {
        
    }
}
