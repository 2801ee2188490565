/*
 * Carries a trap quantity list from the server and whether that list is the whole set or only a
 * partial update.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Events
{
	public class ServerTrapsUpdatedEvent : GameEvent
	{
		public List<Quantity> Traps { get; private set; }
		public bool IsFullList { get; private set; }

		public ServerTrapsUpdatedEvent Set(List<Quantity> traps, ServerListCompleteState listCompleteState)
		{
			Traps = traps;
			// Only ServerListCompleteState.ListIsComplete gives true; every other state gives
			// false.
			IsFullList = listCompleteState == ServerListCompleteState.ListIsComplete;

			return this;
		}
	}
}
