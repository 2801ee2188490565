/*
 * A JSON-loaded pair of integer bounds. Both fields are required, so deserializing fails if either
 * is absent.
 */
using System;
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
	[Serializable]
	public class MiningRigLevel
	{
		[JsonProperty(PropertyName = "MinimumInclusive", Required = Required.Always)]
		[UnityEngine.SerializeField]
		public int MinimumInclusive;

		[JsonProperty(PropertyName = "MaximumInclusive", Required = Required.Always)]
		[UnityEngine.SerializeField]
		public int MaximumInclusive;
	}
}
