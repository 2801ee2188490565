// Stand-in for the MatriX XMPP SDK's stanza classes: message and presence, built from and written
// as the XML the server speaks.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Matrix.Xmpp
{
	public enum MessageType { normal, chat, groupchat, headline, error }

	/// <summary>
	/// Only three presence types exist here, unlike XMPP, whose presence also has subscribe,
	/// subscribed, unsubscribe, unsubscribed and probe, and which the SDK's enum covers. FromXml
	/// fails to parse such a type and leaves the presence as available.
	/// </summary>
	public enum PresenceType { available, unavailable, error }
}

namespace Matrix.Xmpp.Client
{
	public class Message
	{
		internal static readonly XNamespace Ns = "jabber:client";

		public Jid To;
		public Jid From;
		public MessageType Type = MessageType.normal;
		public string Body;
		/// <summary>When the message was first sent (UTC); set for room history the server replays.</summary>
		public DateTime? Delay;

		internal XElement ToXml()
		{
			return new XElement(Ns + "message", new XAttribute("to", To.ToString()), new XAttribute("type", Type.ToString()),
				new XElement(Ns + "body", Body ?? string.Empty));
		}

		internal static Message FromXml(XElement e)
		{
			var message = new Message
			{
				From = Attr(e, "from"),
				To = Attr(e, "to"),
				Body = (string)e.Element(Ns + "body"),
			};
			MessageType type;
			if (Enum.TryParse((string)e.Attribute("type") ?? "normal", out type))
				message.Type = type;
			XElement delay = e.Element(XName.Get("delay", "urn:xmpp:delay"));
			DateTime stamp;
			if (delay != null && DateTime.TryParse((string)delay.Attribute("stamp"), System.Globalization.CultureInfo.InvariantCulture,
				    System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out stamp))
				message.Delay = stamp;
			return message;
		}

		internal static Jid Attr(XElement e, string name)
		{
			string value = (string)e.Attribute(name);
			return value == null ? null : new Jid(value);
		}
	}

	public class Presence
	{
		public Jid From;
		public PresenceType Type = PresenceType.available;
		/// <summary>The multi-user-chat status codes (110: this presence is the client's own).</summary>
		public readonly List<int> MucStatusCodes = new List<int>();
		/// <summary>The occupant's own jid, shown by a room whose jids are public.</summary>
		public Jid MucItemJid;

		internal static Presence FromXml(XElement e)
		{
			var presence = new Presence { From = Message.Attr(e, "from") };
			PresenceType type;
			if (Enum.TryParse((string)e.Attribute("type") ?? "available", out type))
				presence.Type = type;
			XElement user = e.Element(XName.Get("x", "http://jabber.org/protocol/muc#user"));
			if (user != null)
				foreach (XElement status in user.Elements(XName.Get("status", "http://jabber.org/protocol/muc#user")))
					presence.MucStatusCodes.Add((int)status.Attribute("code"));
			XElement item = user?.Element(XName.Get("item", "http://jabber.org/protocol/muc#user"));
			if (item != null)
				presence.MucItemJid = Message.Attr(item, "jid");
			return presence;
		}
	}

	public class MessageEventArgs : EventArgs
	{
		public MessageEventArgs(Message message) { Message = message; }
		public Message Message { get; private set; }
	}

	public class PresenceEventArgs : EventArgs
	{
		public PresenceEventArgs(Presence presence) { Presence = presence; }
		public Presence Presence { get; private set; }
	}

	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(Exception exception) { Exception = exception; }
		public Exception Exception { get; private set; }
	}
}
