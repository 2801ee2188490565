/*
 * Payload-free event, sent after a successful research-to-level request.
 */
using ElroRia.Millenium.Research.Commands;
using ElroRia.Millennium;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.Events
{
	public class ResearchQueryEvent : GameEvent
	{ 
	}
}
