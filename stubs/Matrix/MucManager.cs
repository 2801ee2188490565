// Stand-in for the MatriX XMPP SDK's MucManager: enters and leaves multi-user chat rooms and sends
// to them over an XmppClient.
using System.Xml.Linq;

namespace Matrix.Xmpp.Client
{
	public class MucManager
	{
		static readonly XNamespace MucNs = "http://jabber.org/protocol/muc";
		readonly XmppClient _client;

		public MucManager(XmppClient client)
		{
			_client = client;
		}

		/// <summary>Asks to enter the room under the nickname; the room answers with presences
		/// (the client's own carries status 110, a refusal is of type error), then replays up to
		/// maxHistory messages.</summary>
		public void EnterRoom(Jid room, string nickname, string password, int maxHistory)
		{
			var x = new XElement(MucNs + "x", new XElement(MucNs + "history", new XAttribute("maxstanzas", maxHistory)));
			if (!string.IsNullOrEmpty(password))
				x.Add(new XElement(MucNs + "password", password));
			_client.Send(new XElement(Message.Ns + "presence", new XAttribute("to", room.Bare + "/" + nickname), x));
		}

		public void ExitRoom(Jid room, string nickname)
		{
			_client.Send(new XElement(Message.Ns + "presence", new XAttribute("to", room.Bare + "/" + nickname),
				new XAttribute("type", "unavailable")));
		}

		public void SendGroupChat(Jid room, string text)
		{
			_client.Send(new Message { To = new Jid(room.Bare), Type = MessageType.groupchat, Body = text });
		}
	}
}
