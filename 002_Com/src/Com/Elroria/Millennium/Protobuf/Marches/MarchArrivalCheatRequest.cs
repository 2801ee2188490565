/*
 * Holds two long ids and converts them to and from protobuf wire bytes, the same way as the other
 * message classes in this namespace. Reading happens in a key-matching loop that stops in one of
 * three ways: at end of stream, after a varint length prefix, or after a length the caller passes.
 * Writing always emits both fields, and the byte-array and length-prefixed forms wrap Serialize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Marches
{
	[Serializable]
	public class MarchArrivalCheatRequest : IProtoBuf
	{
		/// <summary>
		/// Field 1, a varint, with key byte 8. The next field, MarchId, is field 2 with key byte
		/// 16.
		/// </summary>
		public long BaseId;

		public long MarchId;

		/// <summary>
		/// Decodes the buffer into this object rather than a new one. An id whose key is missing
		/// keeps its old value.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.Deserialize(buffer, this);
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest Deserialize(Stream stream)
		{
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest marchArrivalCheatRequest = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest();
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.Deserialize(stream, marchArrivalCheatRequest);
			return marchArrivalCheatRequest;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest DeserializeLengthDelimited(Stream stream)
		{
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest marchArrivalCheatRequest = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest();
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.DeserializeLengthDelimited(stream, marchArrivalCheatRequest);
			return marchArrivalCheatRequest;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest DeserializeLength(Stream stream, int length)
		{
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest marchArrivalCheatRequest = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest();
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.DeserializeLength(stream, length, marchArrivalCheatRequest);
			return marchArrivalCheatRequest;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest Deserialize(byte[] buffer)
		{
			Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest marchArrivalCheatRequest = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest();
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.Deserialize(stream, marchArrivalCheatRequest);
			}
			return marchArrivalCheatRequest;
		}

		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.Deserialize(stream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads keys until the stream ends. A repeated key overwrites the earlier value, and an
		/// empty stream leaves both ids as they were.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest Deserialize(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				// Key 8 is (1 << 3) | 0 and key 16 is (2 << 3) | 0. Both are single bytes, so the
				// raw byte is compared directly and longer keys go to the default branch.
				switch (num)
				{
				default:
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					// A key with field number 0 cannot be valid protobuf and means the input is
					// corrupt.
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					// Any other field is skipped according to its wire type, so a message with
					// extra fields still decodes.
					ProtocolParser.SkipKey(stream, key);
					break;
				}
				case 8:
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.MarchId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Reads a varint byte count first and then stops exactly at that boundary; overshooting it
		/// throws, and hitting end of stream before it throws EndOfStreamException.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest DeserializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			long num = ProtocolParser.ReadUInt32(stream);
			// Turns the relative length into an absolute stream offset; for example, a length of 4
			// read when Position becomes 1 stops at offset 5.
			num += stream.Position;
			while (true)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				default:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
					break;
				}
				case 8:
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.MarchId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			}
			return instance;
		}

		/// <summary>
		/// Same bounded loop, but the caller passes the length and no prefix is read.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest DeserializeLength(Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			long num = stream.Position + length;
			while (true)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				default:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
					break;
				}
				case 8:
					instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.MarchId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes key 8 and BaseId, then key 16 and MarchId. Both are written even when zero, so
		/// the smallest output is four bytes.
		/// </summary>
		public static void Serialize(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// A negative id becomes a ten-byte varint; the readers cast it back to the same long.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.MarchId);
			ProtocolParser.Stack.Push(memoryStream);
		}

		/// <summary>
		/// The message goes into a fresh MemoryStream, and ToArray returns a copy that is no longer
		/// tied to that stream.
		/// </summary>
		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// The body is built first so that its length can go before it as a varint prefix, which
		/// DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest instance)
		{
			byte[] value = Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)value.Length);
			stream.Write(value, 0, value.Length);
		}
	}
}
