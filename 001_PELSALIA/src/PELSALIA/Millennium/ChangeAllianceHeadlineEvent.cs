/*
 * Holds an alliance id and a new headline behind private setters. Set fills both and returns the
 * same instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ChangeAllianceHeadlineEvent : GameEvent
	{
		public long AllianceId { get; private set; }
		public string NewAllianceHeadline { get; private set; }

		public ChangeAllianceHeadlineEvent Set(long allianceId, string newAllianceHeadline)
		{
			AllianceId = allianceId;
			NewAllianceHeadline = newAllianceHeadline;

			return this;
		}
	}
}
