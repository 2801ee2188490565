// Stand-in for the MatriX XMPP SDK's stream parser: cuts the server's XML stream into its
// top-level elements (the stream header starts a new stream; each child is one stanza).
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace Matrix.Xmpp.Client
{
	class StanzaReader
	{
		const string Wrapper = "<w xmlns='jabber:client' xmlns:stream='http://etherx.jabber.org/streams'>";
		readonly StreamReader _reader;

		public StanzaReader(Stream stream)
		{
			_reader = new StreamReader(stream, new UTF8Encoding(false));
		}

		/// <summary>The next stanza, or null when the stream ends.</summary>
		public XElement Next()
		{
			var text = new StringBuilder();
			int depth = 0;
			int c;
			while ((c = _reader.Read()) >= 0)
			{
				if (c != '<')
				{
					if (depth > 0)
						text.Append((char)c);
					continue;
				}
				string tag = ReadTag();
				if (tag.StartsWith("?") || tag.StartsWith("!"))
					continue;
				if (tag.StartsWith("/stream:stream"))
					return null;
				if (tag.StartsWith("stream:stream"))
					continue; // a (new) stream header: its children follow
				text.Append('<').Append(tag).Append('>');
				if (tag.StartsWith("/"))
					depth--;
				else if (!tag.EndsWith("/"))
					depth++;
				if (depth == 0)
					return (XElement)XElement.Parse(Wrapper + text + "</w>").FirstNode;
			}
			return null;
		}

		string ReadTag()
		{
			var tag = new StringBuilder();
			char quote = '\0';
			int c;
			while ((c = _reader.Read()) >= 0)
			{
				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
				}
				else if (c == '\'' || c == '"')
					quote = (char)c;
				else if (c == '>')
					return tag.ToString();
				tag.Append((char)c);
			}
			throw new EndOfStreamException();
		}
	}
}
