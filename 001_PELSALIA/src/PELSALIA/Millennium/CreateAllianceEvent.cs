using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds the data for a new alliance. Name has a private setter, while the other properties can
	/// also be written directly.
	/// </summary>
	public class CreateAllianceEvent : GameEvent
	{
		public string Name { get; private set; }
		public int IconWodId { get; set; }
		public string Description { get; set; }
		public string Tag { get; set; }
		public int Language { get; set; }

		/// <summary>
		/// The parameters run name, description, icon, language, tag, which is not the declaration
		/// order, so pass the arguments by this signature.
		/// </summary>
		public CreateAllianceEvent Set(string name, string description, int iconWodId, int language, string tag)
		{
			Name = name;
			Description = description;
			IconWodId = iconWodId;
			Language = language;
			Tag = tag;

			return this;
		}
	}
}
