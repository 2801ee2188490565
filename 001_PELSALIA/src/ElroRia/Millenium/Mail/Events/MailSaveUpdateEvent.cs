/*
 * Event with no payload; unlike most sibling events it is not sealed.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Events
{
	public class MailSaveUpdateEvent : GameEvent
    {
    }
}
