/*
 * Reads and writes a protocol buffers message that has no fields of its own. Each Deserialize
 * overload, and ToObject, ends up in one of three stream loops. One loop runs to the end of the
 * stream, one stops at a length read from a varint prefix, and one stops at a length the caller
 * gives. Each loop reads keys and skips every value it finds. Serialize writes no bytes, so
 * ToBytes returns an empty array and SerializeLengthDelimited writes only a zero length prefix.
 */
using System;

namespace Com.Elroria.Millennium.Protobuf.Events
{
	[Serializable]
	public class FirstSessionRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Fills this same object and returns it, so a caller holding the interface gets the
		/// instance back rather than a new one.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static FirstSessionRequest Deserialize(global::System.IO.Stream stream)
		{
			FirstSessionRequest instance = new FirstSessionRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static FirstSessionRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			FirstSessionRequest instance = new FirstSessionRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static FirstSessionRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			FirstSessionRequest instance = new FirstSessionRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static FirstSessionRequest Deserialize(byte[] buffer)
		{
			FirstSessionRequest instance = new FirstSessionRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static FirstSessionRequest Deserialize(byte[] buffer, FirstSessionRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// The wire format has no end marker, so the message ends only when ReadByte returns -1. An
		/// empty stream leaves the instance unchanged.
		/// </summary>
		public static FirstSessionRequest Deserialize(global::System.IO.Stream stream, FirstSessionRequest instance)
		{
			while (true)
			{
				int _b = stream.ReadByte();
				if (_b == -1)
					break;
				// ReadKey takes the byte already read, pulls any further varint bytes, and yields
				// the field number and wire type.
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_b, stream);
				// Field number 0 is not allowed in protocol buffers, so a zero here means the
				// stream is misaligned or holds some other data.
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				// SkipKey consumes the value according to its wire type, so the next iteration
				// starts on a key.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static FirstSessionRequest DeserializeLengthDelimited(global::System.IO.Stream stream, FirstSessionRequest instance)
		{
			// The varint prefix gives the body length, and adding Position after the prefix turns
			// it into an absolute end. For example, prefix 3 that ends at Position 11 gives limit
			// 14. The stream must support Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Landing exactly on the limit is the normal end. Going past it means a
					// skipped value ran across the boundary.
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int _b = stream.ReadByte();
				// Unlike the unbounded loop, running out of bytes before the limit is an error
				// here.
				if (_b == -1)
					throw new global::System.IO.EndOfStreamException();
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_b, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static FirstSessionRequest DeserializeLength(global::System.IO.Stream stream, int length, FirstSessionRequest instance)
		{
			// No prefix is read, because the caller already knows the body length.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				int _b = stream.ReadByte();
				if (_b == -1)
					throw new global::System.IO.EndOfStreamException();
				var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)_b, stream);
				if (key.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return  SerializeToBytes(this);
		}

		public static void Serialize(global::System.IO.Stream stream, FirstSessionRequest instance)
		{
			var stream_tmp_reusable = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(stream_tmp_reusable);
		}

		public static byte[] SerializeToBytes(FirstSessionRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, FirstSessionRequest instance)
		{
			byte[] data = SerializeToBytes(instance);
			// An empty body gives a length prefix of a single 0 byte.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}

}
