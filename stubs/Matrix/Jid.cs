// Stand-in for the MatriX XMPP SDK's Jid: an XMPP address user@server/resource.
namespace Matrix
{
	public class Jid
	{
		public Jid(string jid)
		{
			string rest = jid ?? string.Empty;
			int slash = rest.IndexOf('/');
			if (slash >= 0)
			{
				Resource = rest.Substring(slash + 1);
				rest = rest.Substring(0, slash);
			}
			int at = rest.IndexOf('@');
			if (at >= 0)
			{
				User = rest.Substring(0, at);
				rest = rest.Substring(at + 1);
			}
			Server = rest;
		}

		public string User { get; private set; }
		public string Server { get; private set; }
		public string Resource { get; private set; }

		/// <summary>The address without its resource.</summary>
		public string Bare
		{
			get { return string.IsNullOrEmpty(User) ? Server : User + "@" + Server; }
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(Resource) ? Bare : Bare + "/" + Resource;
		}
	}
}
