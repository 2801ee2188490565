using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.Events
{
	/// <summary>
	/// Created to reach quickly to any level of a research tree - use only with purpose of finding bugs
	/// </summary>
	public class ResearchToLevelCheatEvent : GameEvent
	{
		/// <summary>
		/// Debug request for the level cheat command.
		/// </summary>
		public int CharacteristicWodId { get; private set; }
		public int Level { get; private set; }
		
		public ResearchToLevelCheatEvent Set(int characteristicWodId, int level)
		{
			CharacteristicWodId = characteristicWodId;
			Level = level;
			return this;
		}
	}
}
