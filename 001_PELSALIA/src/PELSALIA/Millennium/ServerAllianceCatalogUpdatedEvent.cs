using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds a list of wished items. Set takes a parameter named consumableInventory and stores
	/// that reference in ConsumableAllianceCalatlog without copying it.
	/// </summary>
	public class ServerAllianceCatalogUpdatedEvent : GameEvent
	{
		public List<WishedItem> ConsumableAllianceCalatlog { get; private set; }

		public ServerAllianceCatalogUpdatedEvent Set(List<WishedItem> consumableInventory)
		{
			ConsumableAllianceCalatlog = consumableInventory;

			return this;
		}
	}
}
