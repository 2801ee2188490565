/*
 * A JSON-loaded reward definition with a trigger string and a list of rewards, both required.
 * MiningRigLevel is optional and may be absent from the data.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
	[Serializable]
	public class OneTimeRewardWod : ItemWod
	{
		[JsonProperty(PropertyName = "Trigger", Required = Required.Always)]
		[UnityEngine.SerializeField]
		public string Trigger;

		[JsonProperty(PropertyName = "Rewards", Required = Required.Always)]
		[UnityEngine.SerializeField]
		public List<QuantityItemWod> Rewards;

		[JsonProperty(PropertyName = "MiningRigLevel", Required = Required.Default)]
		[UnityEngine.SerializeField]
		public MiningRigLevel MiningRigLevel;
	}
}
