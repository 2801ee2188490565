/*
 * Serializable holder for one server's name, host and port.
 */
using System;

namespace ElroRia.Moonshots.CoreNetwork
{
	[Serializable]
	public class ServerConfiguration
	{
		public string ServerName;
		public string Host;
		public int Port;
	}
}
