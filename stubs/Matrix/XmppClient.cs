// Stand-in for the MatriX XMPP SDK's XmppClient: one client-to-server XMPP connection over plain
// TCP (SASL PLAIN, resource binding), raising its events on its own reader thread.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Matrix.Xmpp.Client
{
	public class XmppClient : IDisposable
	{
		const string StreamNs = "http://etherx.jabber.org/streams";
		static readonly XNamespace SaslNs = "urn:ietf:params:xml:ns:xmpp-sasl";
		static readonly XNamespace BindNs = "urn:ietf:params:xml:ns:xmpp-bind";

		public string Username;
		public string Password;
		public string XmppDomain;
		/// <summary>The host to connect to; the domain when empty.</summary>
		public string Hostname;
		public int Port = 5222;
		public string Resource = "game";

		public event EventHandler<EventArgs> OnLogin;
		public event EventHandler<EventArgs> OnClose;
		public event EventHandler<EventArgs> OnAuthError;
		public event EventHandler<ExceptionEventArgs> OnError;
		public event EventHandler<MessageEventArgs> OnMessage;
		public event EventHandler<PresenceEventArgs> OnPresence;

		TcpClient _tcp;
		Stream _stream;
		readonly object _writeLock = new object();
		bool _authenticated;
		bool _closing;

		public bool IsLoggedIn { get; private set; }
		/// <summary>The full address the server bound this connection to.</summary>
		public Jid BoundJid { get; private set; }

		/// <summary>Connects and logs in on a thread of its own; OnLogin, OnAuthError or OnError tells how it went.</summary>
		public void Open()
		{
			_closing = false;
			_authenticated = false;
			new Thread(Run) { IsBackground = true, Name = "xmpp " + Username }.Start();
		}

		public void Close()
		{
			_closing = true;
			try
			{
				if (_stream != null)
					Write("</stream:stream>");
			}
			catch (Exception) { }
			Shut();
		}

		public void Dispose()
		{
			Close();
		}

		public void Send(Message message)
		{
			Write(message.ToXml().ToString(SaveOptions.DisableFormatting));
		}

		/// <summary>Sends a stanza already built as XML (presence to a room, for one).</summary>
		public void Send(XElement stanza)
		{
			Write(stanza.ToString(SaveOptions.DisableFormatting));
		}

		void Run()
		{
			try
			{
				_tcp = new TcpClient();
				_tcp.Connect(string.IsNullOrEmpty(Hostname) ? XmppDomain : Hostname, Port);
				_stream = _tcp.GetStream();
				var reader = new StanzaReader(_stream);
				OpenStream();
				XElement element;
				while ((element = reader.Next()) != null)
					Handle(element);
			}
			catch (Exception e)
			{
				if (!_closing && OnError != null)
					OnError(this, new ExceptionEventArgs(e));
			}
			bool wasLoggedIn = IsLoggedIn;
			Shut();
			if (wasLoggedIn && OnClose != null)
				OnClose(this, EventArgs.Empty);
		}

		void OpenStream()
		{
			Write("<?xml version='1.0'?><stream:stream xmlns='jabber:client' xmlns:stream='" + StreamNs +
			      "' to='" + XmppDomain + "' version='1.0'>");
		}

		void Handle(XElement e)
		{
			if (e.Name == XName.Get("features", StreamNs))
			{
				if (!_authenticated)
				{
					// Always answers the stream features with SASL PLAIN over the unencrypted
					// socket. It ignores which mechanisms the server lists and any STARTTLS it
					// asks for, whereas the SDK's client can negotiate TLS and other SASL
					// mechanisms.
					string plain = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + Username + "\0" + Password));
					Send(new XElement(SaslNs + "auth", new XAttribute("mechanism", "PLAIN"), plain));
				}
				else if (e.Element(BindNs + "bind") != null)
				{
					Send(new XElement(Message.Ns + "iq", new XAttribute("type", "set"), new XAttribute("id", "bind"),
						new XElement(BindNs + "bind", new XElement(BindNs + "resource", Resource))));
				}
			}
			else if (e.Name == SaslNs + "success")
			{
				_authenticated = true;
				OpenStream();
			}
			else if (e.Name == SaslNs + "failure")
			{
				if (OnAuthError != null)
					OnAuthError(this, EventArgs.Empty);
				Close();
			}
			else if (e.Name == Message.Ns + "iq" && (string)e.Attribute("id") == "bind")
			{
				XElement jid = e.Descendants(BindNs + "jid").FirstOrNull();
				if ((string)e.Attribute("type") != "result" || jid == null)
					throw new IOException("resource binding refused: " + e);
				BoundJid = new Jid(jid.Value);
				Send(new XElement(Message.Ns + "presence"));
				IsLoggedIn = true;
				if (OnLogin != null)
					OnLogin(this, EventArgs.Empty);
			}
			else if (e.Name == Message.Ns + "iq" && (string)e.Attribute("type") == "get")
			{
				// Every query this client does not serve is answered as the protocol asks.
				Send(new XElement(Message.Ns + "iq", new XAttribute("type", "error"), new XAttribute("id", (string)e.Attribute("id") ?? ""),
					new XAttribute("to", (string)e.Attribute("from") ?? XmppDomain),
					new XElement(Message.Ns + "error", new XAttribute("type", "cancel"),
						new XElement(XName.Get("service-unavailable", "urn:ietf:params:xml:ns:xmpp-stanzas")))));
			}
			else if (e.Name == Message.Ns + "message")
			{
				if (OnMessage != null)
					OnMessage(this, new MessageEventArgs(Message.FromXml(e)));
			}
			else if (e.Name == Message.Ns + "presence")
			{
				if (OnPresence != null)
					OnPresence(this, new PresenceEventArgs(Presence.FromXml(e)));
			}
			else if (e.Name == XName.Get("error", StreamNs))
			{
				throw new IOException("stream error: " + e);
			}
		}

		void Write(string xml)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(xml);
			lock (_writeLock)
			{
				if (_stream == null)
					throw new InvalidOperationException("not connected");
				_stream.Write(bytes, 0, bytes.Length);
			}
		}

		void Shut()
		{
			IsLoggedIn = false;
			lock (_writeLock)
			{
				if (_tcp != null)
					_tcp.Close();
				_tcp = null;
				_stream = null;
			}
		}
	}

	static class XElementExtensions
	{
		public static XElement FirstOrNull(this System.Collections.Generic.IEnumerable<XElement> elements)
		{
			foreach (XElement e in elements)
				return e;
			return null;
		}
	}
}
