// Stand-in for SilentOrbit.ProtocolBuffers.ProtocolParser: reading and writing the protocol buffers wire format.
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
	public static class ProtocolParser
	{
		public static MemoryStreamStack Stack = new MemoryStreamStack();

		/// <summary>Reads the rest of a key whose first byte was already read.</summary>
		public static Key ReadKey(byte firstByte, Stream stream)
		{
			uint value = firstByte;
			if (firstByte >= 0x80)
				value = (firstByte & 0x7Fu) | (ReadUInt32(stream) << 7);
			return new Key(value >> 3, (Wire)(value & 7));
		}

		/// <summary>Skips the value of a field whose key was read, whatever its wire type.</summary>
		public static void SkipKey(Stream stream, Key key)
		{
			switch (key.WireType)
			{
				case Wire.Varint:
					ReadUInt64(stream);
					return;
				case Wire.Fixed64:
					Skip(stream, 8);
					return;
				case Wire.Fixed32:
					Skip(stream, 4);
					return;
				case Wire.LengthDelimited:
					Skip(stream, ReadUInt32(stream));
					return;
				case Wire.Start:
					while (true)
					{
						int b = stream.ReadByte();
						if (b == -1)
							throw new ProtocolBufferException("Stream ended inside a group");
						var inner = ReadKey((byte)b, stream);
						if (inner.WireType == Wire.End)
						{
							if (inner.Field != key.Field)
								throw new ProtocolBufferException("Group end does not match its start: " + inner.Field);
							return;
						}
						SkipKey(stream, inner);
					}
				default:
					throw new ProtocolBufferException("Unknown wire type: " + key.WireType);
			}
		}

		private static void Skip(Stream stream, long count)
		{
			var buffer = new byte[4096];
			while (count > 0)
			{
				int read = stream.Read(buffer, 0, (int)System.Math.Min(count, buffer.Length));
				if (read <= 0)
					throw new ProtocolBufferException("Stream ended inside a field");
				count -= read;
			}
		}

		public static byte[] ReadBytes(Stream stream)
		{
			uint length = ReadUInt32(stream);
			var buffer = new byte[length];
			int offset = 0;
			while (offset < buffer.Length)
			{
				int read = stream.Read(buffer, offset, buffer.Length - offset);
				if (read <= 0)
					throw new ProtocolBufferException("Stream ended inside a length-delimited field");
				offset += read;
			}
			return buffer;
		}

		public static void WriteBytes(Stream stream, byte[] value)
		{
			WriteUInt32(stream, (uint)value.Length);
			stream.Write(value, 0, value.Length);
		}

		public static string ReadString(Stream stream)
		{
			return Encoding.UTF8.GetString(ReadBytes(stream));
		}

		public static bool ReadBool(Stream stream)
		{
			return ReadUInt64(stream) != 0;
		}

		public static void WriteBool(Stream stream, bool value)
		{
			stream.WriteByte(value ? (byte)1 : (byte)0);
		}

		/// <summary>A varint cut to its low 32 bits (negative int32 values arrive as 10-byte varints).</summary>
		public static uint ReadUInt32(Stream stream)
		{
			// A varint wider than 32 bits is cut to its low 32 bits here, while SilentOrbit's
			// parser throws ProtocolBufferException for it.
			return (uint)ReadUInt64(stream);
		}

		public static void WriteUInt32(Stream stream, uint value)
		{
			WriteUInt64(stream, value);
		}

		public static ulong ReadUInt64(Stream stream)
		{
			ulong value = 0;
			for (int shift = 0; shift < 70; shift += 7)
			{
				int b = stream.ReadByte();
				// The end of the stream inside a varint raises ProtocolBufferException here, where
				// SilentOrbit's parser raises an IOException.
				if (b == -1)
					throw new ProtocolBufferException("Stream ended inside a varint");
				value |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
					return value;
			}
			throw new ProtocolBufferException("Varint longer than 10 bytes");
		}

		public static void WriteUInt64(Stream stream, ulong value)
		{
			while (value >= 0x80)
			{
				stream.WriteByte((byte)(value | 0x80));
				value >>= 7;
			}
			stream.WriteByte((byte)value);
		}
	}
}
