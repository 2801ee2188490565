// Stand-in for SilentOrbit.ProtocolBuffers.ProtocolBufferException: raised on malformed or truncated input.
using System;

namespace SilentOrbit.ProtocolBuffers
{
	public class ProtocolBufferException : Exception
	{
		public ProtocolBufferException(string message) : base(message)
		{
		}
	}
}
