/*
 * Reads and writes a protocol buffers message with a single field, PlayerId, sent as field 1 and
 * encoded as a varint. Both decode loops accept key byte 8 and skip every other field. Serialize
 * always writes the field, even when PlayerId is zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Player
{
	[Serializable]
	public class PlayerProfileQueryRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
{
		/// <summary>
		/// Stored as a signed value but carried on the wire as an unsigned 64-bit varint, so a
		/// negative id takes ten bytes.
		/// </summary>
		public long PlayerId;

		public PlayerProfileQueryRequest()
		{
		}

		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return PlayerProfileQueryRequest.Deserialize(buffer, this);
		}

		public static PlayerProfileQueryRequest Deserialize(Stream stream)
		{
			PlayerProfileQueryRequest instance = new PlayerProfileQueryRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static PlayerProfileQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			PlayerProfileQueryRequest instance = new PlayerProfileQueryRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PlayerProfileQueryRequest DeserializeLength(Stream stream, int length)
		{
			PlayerProfileQueryRequest instance = new PlayerProfileQueryRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlayerProfileQueryRequest Deserialize(byte[] buffer)
		{
			PlayerProfileQueryRequest instance = new PlayerProfileQueryRequest();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize((Stream)ms, instance);
			}
			return instance;
		}

		public static PlayerProfileQueryRequest Deserialize(byte[] buffer, PlayerProfileQueryRequest instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize((Stream)ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads until the stream ends. If key 8 appears more than once, the last value wins, and
		/// if it is absent PlayerId keeps whatever value it already had.
		/// </summary>
		public static PlayerProfileQueryRequest Deserialize(Stream stream, PlayerProfileQueryRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// Key byte 8 is field 1 with wire type 0, a varint.
				if (keyByte == 8)
				{
					// Casting back from unsigned restores any negative id that Serialize wrote.
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				SkipUnknown(stream, keyByte);
			}
			return instance;
		}

		public static PlayerProfileQueryRequest DeserializeLengthDelimited(Stream stream, PlayerProfileQueryRequest instance)
		{
			// The limit is the stream position just after the prefix plus the byte count the
			// prefix holds.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			ReadUntil(stream, limit, instance);
			return instance;
		}

		public static PlayerProfileQueryRequest DeserializeLength(Stream stream, int length, PlayerProfileQueryRequest instance)
		{
			long limit = stream.Position + length;
			ReadUntil(stream, limit, instance);
			return instance;
		}

		/// <summary>
		/// Handles fields the same way as Deserialize but within a bound. It stops exactly at
		/// limit, throws if a read overruns it, and throws EndOfStreamException if the stream ends
		/// first.
		/// </summary>
		static void ReadUntil(Stream stream, long limit, PlayerProfileQueryRequest instance)
		{
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				if (keyByte == 8)
				{
					instance.PlayerId = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				SkipUnknown(stream, keyByte);
			}
		}

		/// <summary>
		/// Decodes the full key and discards its value. Field number 0 cannot occur in valid data,
		/// so it is treated as stream corruption.
		/// </summary>
		static void SkipUnknown(Stream stream, int keyByte)
		{
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0)
			{
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			ProtocolParser.SkipKey(stream, key);
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// For PlayerId 300 the output is 08 AC 02: the key byte, then 300 as a varint. That varint
		/// is the low seven bits 0x2C with the continuation bit set, followed by the remaining 2.
		/// </summary>
		public static void Serialize(Stream stream, PlayerProfileQueryRequest instance)
		{
			MemoryStream msField = ProtocolParser.Stack.Pop();
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(PlayerProfileQueryRequest instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Puts the body's varint byte count in front of it, the form that
		/// DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, PlayerProfileQueryRequest instance)
		{
			byte[] data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
}
