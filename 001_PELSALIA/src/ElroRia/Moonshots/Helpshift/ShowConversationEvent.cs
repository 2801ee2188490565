/*
 * Empty marker event; HelpshiftSystem answers it by opening a support conversation.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Helpshift
{
    public class ShowConversationEvent : GameEvent
    {
    }
}
