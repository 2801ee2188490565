namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent by the localization system after it has switched to another language.
    /// </summary>
    public class LanguageChangedEvent : GameEvent
    {
    }
}
