/*
 * Holds an alliance id and a new language id behind private setters. Set fills both and returns
 * the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ChangeAllianceLanguageEvent : GameEvent
	{
		public long AllianceId { get; private set; }
		public int NewLanguageWodId { get; private set; }

		public ChangeAllianceLanguageEvent Set(long allianceId, int newLanguageWodId)
		{
			AllianceId = allianceId;
			NewLanguageWodId = newLanguageWodId;

			return this;
		}
	}
}
