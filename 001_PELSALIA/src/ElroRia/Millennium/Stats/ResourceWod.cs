/*
 * Maps the JSON record for a resource to its name, the ids of its capacity, production and
 * possessed stats, and a display order; every field except the display order must be present and
 * non-null.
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
	public sealed class ResourceWod
	{
		[JsonProperty(PropertyName = "NameId", Required = Required.Always)]
		public string
			Name;

		[JsonProperty(PropertyName = "CapacityWodId", Required = Required.Always)]
		public int
			Capacity;

		[JsonProperty(PropertyName = "ProductionWodId", Required = Required.Always)]
		public int
			Production;

		[JsonProperty(PropertyName = "PossessedWodId", Required = Required.Always)]
		public int
			PossessedId;

		/// <summary>
		/// Not required, so it stays 0 when the key is missing.
		/// </summary>
		[JsonProperty(PropertyName = "displayOrder")]
		public int
			DisplayOrder;
	}
}
