/*
 * Carries the clicked link id, set through the chainable Set, to TextLinkSystem's listener.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.TextLink
{
	public sealed class TextLinkClickedEvent : GameEvent
	{
		public string LinkId { get; private set; }
		
		public TextLinkClickedEvent Set(string linkId)
		{
			LinkId = linkId;
			
			return this;
		}
	}
}
