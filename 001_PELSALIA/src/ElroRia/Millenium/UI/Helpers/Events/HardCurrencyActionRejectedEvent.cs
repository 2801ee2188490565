using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Helpers.Events
{
    /// <summary>
    /// Sent by the CurrencySystem when the player holds less hard currency than an action costs;
    /// UiHelper answers it with the insufficient-currency dialog.
    /// </summary>
    public class HardCurrencyActionRejectedEvent : GameEvent
    {
    }
}
