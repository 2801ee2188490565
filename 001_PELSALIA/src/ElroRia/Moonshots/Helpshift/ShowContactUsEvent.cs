/*
 * Carries no data; HelpshiftSystem answers it by pushing metadata and opening FAQs.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Helpshift
{
    public class ShowContactUsEvent : GameEvent
    {
    }
}
