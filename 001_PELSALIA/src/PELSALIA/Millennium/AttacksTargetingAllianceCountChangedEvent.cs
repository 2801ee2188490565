/*
 * Holds an attack count in a public field; Set stores it and returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AttacksTargetingAllianceCountChangedEvent : GameEvent
	{
		public int AttackCount;

		public AttacksTargetingAllianceCountChangedEvent Set(int attackCount)
		{
			AttackCount = attackCount;

			return this;
		}
	}
}
