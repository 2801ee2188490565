/*
 * Describes one hero level as data read from JSON. It holds the level number, the id of the record
 * for the next level, the items granted as rewards, and the item quantities the level requires.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Commons.Metadata
{
	[System.Serializable]
	public class HeroLevelWod : ItemWod
	{
		[JsonProperty(PropertyName = "Level")]
		public int Level;
		
		[JsonProperty(PropertyName = "NextLevelWodId")]
		public int NextLevelWodId;
		
		[JsonProperty(PropertyName = "Rewards")]
		public List<QuantityItemWod> Rewards;
		
		[JsonProperty(PropertyName = "HeroLevelRequirements")]
		public List<QuantityItemWod> LevelRequirements;
	}
}
