/*
 * Event with no payload; its type alone is the signal.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public sealed class MailMessageBufferUpdatedEvent : GameEvent
    {
    }
}
