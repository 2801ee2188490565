/*
 * Carries a unit quantity list from the server, flagged as either the full list or a partial one.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Events
{
    public class ServerUnitsUpdatedEvent : GameEvent
	{
		/// <summary>
		/// Units has a public setter and IsFullList is a public field, so both can still change
		/// after Set.
		/// </summary>
		public List<Quantity> Units { get; set; }
		public bool IsFullList;

		public ServerUnitsUpdatedEvent Set(List<Quantity> units, ServerListCompleteState listCompleteState)
		{
            Units = units;
			IsFullList = listCompleteState == ServerListCompleteState.ListIsComplete;

			return this;
		}
	}
}
