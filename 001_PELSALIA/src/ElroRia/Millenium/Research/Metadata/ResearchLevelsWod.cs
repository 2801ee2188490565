/*
 * Serializable data for one level of a research. It holds the target characteristic id, the level
 * number, the next level's id, the research time, and lists of rewards, costs, requirements and
 * abilities. Unity serialization and Json.NET fill the same private fields under the names given
 * in the attributes. FormerlySerializedAs keeps older Unity field names mapping to these fields.
 * Interface-typed list properties convert the concrete lists on first access and cache the result.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;
using UnityEngine.Serialization;
using QuantityItem = ElroRia.Millenium.Balancing.Metadata.QuantityItemWod;
using Newtonsoft.Json;
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.Research.Metadata
{
	[Serializable]
	public class ResearchLevelsWod : ItemWod, IItemWod, IResearchLevelsWod
	{
		[FormerlySerializedAs("TargetCharacteristicWodId")]
		[SerializeField]
		[JsonProperty(PropertyName = "TargetCharacteristicWodId")]
		private int _targetCharacteristicWodId;

		[FormerlySerializedAs("Level")]
		[JsonProperty(PropertyName = "Level")]
		[SerializeField]
		private int _level;

		[FormerlySerializedAs("NextResearchLevelWodId")]
		[JsonProperty(PropertyName = "NextResearchLevelWodId")]
		[SerializeField]
		private int _nextResearchLevelWodId;

		/// <summary>
		/// The JSON name ResearchTimeSeconds and the Unity name ResearchTime feed the same field,
		/// so the value is in seconds.
		/// </summary>
		[FormerlySerializedAs("ResearchTime")]
		[SerializeField]
		[JsonProperty(PropertyName = "ResearchTimeSeconds")]
		private int _researchTime;

		[FormerlySerializedAs("Rewards")]
		[JsonProperty(PropertyName = "Rewards")]
		[SerializeField]
		private List<QuantityItem> _rewards;

		[FormerlySerializedAs("Costs")]
		[JsonProperty(PropertyName = "Costs")]
		[SerializeField]
		private List<QuantityItem> _costs;

		[FormerlySerializedAs("Requirements")]
		[JsonProperty(PropertyName = "Requirements")]
		[SerializeField]
		private List<ActualRequirementWod> _requirements;

		[FormerlySerializedAs("Abilities")]
		[JsonProperty(PropertyName = "Abilities")]
		[SerializeField]
		private List<QuantityItem> _abilities;

		/// <summary>
		/// These interface-typed caches are marked JsonIgnore so they are never serialized. Each is
		/// built on first property access.
		/// </summary>
		[JsonIgnore]
		private List<IQuantityItemWod> _genericRewards;

		[JsonIgnore]
		private List<IQuantityItemWod> _genericCosts;

		[JsonIgnore]
		private List<IActualRequirementWod> _genericRequirements;

		[JsonIgnore]
		private List<IQuantityItemWod> _genericAbilities;

		[JsonIgnore]
		public int TargetCharacteristicWodId => _targetCharacteristicWodId;

		[JsonIgnore]
		public int Level => _level;

		[JsonIgnore]
		public int NextResearchLevelWodId => _nextResearchLevelWodId;

		[JsonIgnore]
		public int ResearchTime => _researchTime;

		/// <summary>
		/// ConvertAll makes a new list, so changes to _rewards after the first access do not appear
		/// in the cached list. The same holds for the three properties below.
		/// </summary>
		[JsonIgnore]
		public List<IQuantityItemWod> Rewards => _genericRewards ?? (_genericRewards = _rewards.ConvertAll<IQuantityItemWod>((QuantityItem original) => original));

		[JsonIgnore]
		public List<IQuantityItemWod> Costs => _genericCosts ?? (_genericCosts = _costs.ConvertAll<IQuantityItemWod>((QuantityItem original) => original));

		[JsonIgnore]
		public List<IActualRequirementWod> Requirements => _genericRequirements ?? (_genericRequirements = _requirements.ConvertAll<IActualRequirementWod>((ActualRequirementWod original) => original));

		[JsonIgnore]
		public List<IQuantityItemWod> Abilities => _genericAbilities ?? (_genericAbilities = _abilities.ConvertAll<IQuantityItemWod>((QuantityItem original) => original));
	}
}
