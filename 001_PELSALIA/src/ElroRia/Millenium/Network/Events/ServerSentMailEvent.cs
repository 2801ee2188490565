/*
 * Carries the server's reply to sending mail: an error message and a list of recipient names
 * reported as unknown.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
	public class ServerSentMailEvent : GameEvent
	{
		public ErrorMessage Error { get; private set; }
		public List<string> UnknownNames { get; private set; }

		public ServerSentMailEvent Set(ErrorMessage error, List<string> wrongNames)
		{
			Error = error;
			UnknownNames = wrongNames;
			return this;
		}
	}
}
