// Stand-in for SilentOrbit.ProtocolBuffers.MemoryStreamStack: the pool of scratch streams behind ProtocolParser.Stack.
using System.Collections.Generic;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
	public class MemoryStreamStack
	{
		private readonly Stack<MemoryStream> _streams = new Stack<MemoryStream>();

		/// <summary>An empty stream, taken from the pool or new; nested serializers each get their own.</summary>
		public MemoryStream Pop()
		{
			lock (_streams)
			{
				if (_streams.Count > 0)
				{
					var stream = _streams.Pop();
					stream.SetLength(0);
					return stream;
				}
			}
			return new MemoryStream();
		}

		public void Push(MemoryStream stream)
		{
			lock (_streams)
				_streams.Push(stream);
		}
	}
}
