/*
 * Adds a single JSON-read flag, RemoteEffect, to a skill tree entry for a hero skill
 * characteristic.
 */
using PELSALIA.Millennium;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Commons.Metadata
{
	[System.Serializable]
	public class HeroSkillCharacteristicWod : SkillTreeEntryWod
	{
		[JsonProperty(PropertyName = "RemoteEffect")]
		public bool RemoteEffect;
	}
}
