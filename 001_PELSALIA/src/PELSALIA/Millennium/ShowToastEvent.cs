using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Asks for a short message on screen: its localization key and the values formatted into it.
    /// </summary>
    public class ShowToastEvent : GameEvent
    {
        public LocalizationKey Key { get; private set; }
        public object[] Parameters { get; private set; }

        public ShowToastEvent Set(LocalizationKey key, object[] parameters)
        {
            Key = key;
            Parameters = parameters;
            return this;
        }
    }
}
