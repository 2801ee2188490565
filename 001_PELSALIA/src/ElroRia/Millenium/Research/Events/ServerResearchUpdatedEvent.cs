/*
 * Carries researches received from the server. Set stores the given list by reference and turns
 * the completeness state into a flag, so listeners can tell a full list from a partial one. The
 * commands here send single-item partial lists.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.Research.Data;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Research;
using ResearchModel = Com.Elroria.Millennium.Protobuf.Research.Research;

namespace ElroRia.Millenium.Research.Events
{
	/// <summary>
	/// Keeps track of current running researches.
	/// </summary>
	public class ServerResearchUpdatedEvent : GameEvent
	{
		public IList<Com.Elroria.Millennium.Protobuf.Research.Research> Researches { get; private set; }
		public bool IsListComplete { get; private set; }

		public ServerResearchUpdatedEvent Set(IList<ResearchModel> researches, ServerListCompleteState serverListCompleteState)
		{
			Researches = researches;
			// Any state other than ListIsComplete gives false.
			IsListComplete = serverListCompleteState == ServerListCompleteState.ListIsComplete;
			return this;
		}
	}
}
