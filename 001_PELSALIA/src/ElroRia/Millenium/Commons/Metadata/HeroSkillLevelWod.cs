/*
 * Describes one level of a hero skill as data read from JSON. It holds the id of the
 * characteristic it targets, its level number, the id of the next level's record, and the
 * abilities it grants as item quantities.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Commons.Metadata
{
	[System.Serializable]
	public class HeroSkillLevelWod : ItemWod
	{
		[JsonProperty(PropertyName = "TargetCharacteristicWodId")]
		public int TargetCharacteristicWodId;
		
		[JsonProperty(PropertyName = "Level")]
		public int Level;
		
		[JsonProperty(PropertyName = "NextHeroSkillLevelWodId")]
		public int NextHeroSkillLevelWodId;
		
		[JsonProperty(PropertyName = "Abilities")]
		public List<QuantityItemWod> Abilities;
	}
}
