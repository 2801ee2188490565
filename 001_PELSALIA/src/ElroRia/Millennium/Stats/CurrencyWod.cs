/*
 * Maps the JSON record for one currency to its name and the ids of its possessed, capacity and
 * production stats; an id the data does not supply stays -1.
 */
using System;
using ElroRia.Moonshots;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;

namespace ElroRia.Millennium.Stats
{
	[Serializable]
	public sealed class CurrencyWod
	{
		[JsonProperty(PropertyName = "NameId", Required = Required.Always)]
		public string
			Name;

		[JsonProperty(PropertyName = "PossessedWodId", Required = Required.Always)]
		public int
			PossessedPlayerStatId = -1;

		/// <summary>
		/// NullValueHandling.Ignore makes a JSON null skip this member, so it keeps -1, the same as
		/// when the key is absent.
		/// </summary>
		[JsonProperty(PropertyName = "CapacityWodId", NullValueHandling = NullValueHandling.Ignore)]
		public int
			CapacityPlayerStatId = -1;

		[JsonProperty(PropertyName = "ProductionWodId", NullValueHandling = NullValueHandling.Ignore)]
		public int
			ProductionId = -1;
	}
}
