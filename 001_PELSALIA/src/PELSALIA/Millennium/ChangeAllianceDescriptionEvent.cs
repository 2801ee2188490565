/*
 * Holds an alliance id and a new description behind private setters. Set is the only way to fill
 * them from outside, and it returns the same instance.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class ChangeAllianceDescriptionEvent : GameEvent
	{
		public long AllianceId { get; private set; }
		public string NewAllianceDescription { get; private set; }

		public ChangeAllianceDescriptionEvent Set(long allianceId, string newAllianceDescription)
		{
			AllianceId = allianceId;
			NewAllianceDescription = newAllianceDescription;

			return this;
		}
	}
}
