/*
 * Game event carrying an attenuate flag, a prospecting flag and its initiator.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AttenuateMusicEvent : GameEvent
	{
		public bool Attenuate;
		public bool IsProspecting;
		public object Initiator;
	}
}
