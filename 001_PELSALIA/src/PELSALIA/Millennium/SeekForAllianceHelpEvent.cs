using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id and a second id; Set fills both and returns the same instance.
	/// </summary>
	public class SeekForAllianceHelpEvent : GameEvent
	{
		public long AllianceId { get; set; }
		public long Id { get; set; }

		public SeekForAllianceHelpEvent Set(long allianceId, long id)
		{
			AllianceId = allianceId;
			Id = id;

			return this;
		}
	}
}
