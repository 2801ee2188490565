/*
 * Holds a list of ValueStat entries that two Set overloads fill: one stores a given ValueStat list
 * as is, the other converts a Quantity list.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ServerAllianceStoreUpdatedEvent : GameEvent
	{
		public List<ValueStat> ConsumableAllianceStore { get; private set; }

		public ServerAllianceStoreUpdatedEvent Set(List<ValueStat> consumableInventory)
		{
			ConsumableAllianceStore = consumableInventory;

			return this;
		}
		/// <summary>
		/// Builds a fresh list, wrapping each Quantity in a ValueStat in the same order, so three
		/// quantities give three stats and an empty list gives an empty one.
		/// </summary>
		public ServerAllianceStoreUpdatedEvent Set(List<Quantity> consumableInventory)
		{
			ConsumableAllianceStore = new List<ValueStat>();
			for (int i = 0; i < consumableInventory.Count; i++)
			{
				ConsumableAllianceStore.Add(new ValueStat(consumableInventory[i]));
			}

			return this;
		}
	}
}
