/*
 * Encodes and decodes a message holding a single int RegionId as protobuf field 1 with the varint
 * wire type. All deserialize overloads end in one of three loops: one runs to the end of the
 * stream, one to a varint length prefix and one to a length the caller passes. Any other field is
 * skipped. Serialize writes the field unconditionally, so a RegionId of 0 still produces the two
 * bytes 08 00.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[Serializable]
	public class MercenaryBaseSingleCleanupCheatRequest : IProtoBuf
	{
		/// <summary>
		/// Encoded as a varint after a cast to ulong; 5 becomes 08 05. A negative value is
		/// sign-extended to 64 bits first, so -1 takes ten varint bytes, and the cast to int on
		/// reading turns it back into -1.
		/// </summary>
		public int RegionId;

		#region IProtoBuf

		/// <summary>
		/// Decodes into this object, so a buffer without field 1 leaves the current RegionId as it
		/// was; returns this.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return MercenaryBaseSingleCleanupCheatRequest.Deserialize(buffer, this);
		}

		#endregion

		static public MercenaryBaseSingleCleanupCheatRequest Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseSingleCleanupCheatRequest();
			Deserialize(stream, instance);
			return instance;
		}

		static public MercenaryBaseSingleCleanupCheatRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseSingleCleanupCheatRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		static public MercenaryBaseSingleCleanupCheatRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseSingleCleanupCheatRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		static public MercenaryBaseSingleCleanupCheatRequest Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseSingleCleanupCheatRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseSingleCleanupCheatRequest Deserialize(byte[] buffer, MercenaryBaseSingleCleanupCheatRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		
		/// <summary>
		/// Helper: Put a stream into a MercenaryBaseSingleCleanupCheatRequest, don't read length or limit data please
		/// </summary>
		public static MercenaryBaseSingleCleanupCheatRequest Deserialize(Stream stream, MercenaryBaseSingleCleanupCheatRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// 8 is the key byte for field 1 with wire type 0, since (1 << 3) | 0 = 8. If the
				// key repeats, the later value overwrites the earlier one.
				if (keyByte == 8)
				{
					// The varint is read as 64 bits and then cast to int, which keeps only its low
					// 32 bits.
					instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}

				// Keys other than 8 are decoded from the byte already read and their payloads are
				// skipped, while field number 0 is rejected as corrupt input.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		static public MercenaryBaseSingleCleanupCheatRequest DeserializeLengthDelimited(Stream stream, MercenaryBaseSingleCleanupCheatRequest instance)
		{
			// The limit becomes the prefix length plus the current position; for example, a length
			// of 2 read when Position is 1 gives a limit of 3.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (keyByte == 8)
				{
					instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			// Landing beyond the limit means the last field's varint ran across the message
			// boundary.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		static public MercenaryBaseSingleCleanupCheatRequest DeserializeLength(Stream stream, int length, MercenaryBaseSingleCleanupCheatRequest instance)
		{
			// The end offset is computed from the length passed in instead of from a prefix in the
			// stream.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (keyByte == 8)
				{
					instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, MercenaryBaseSingleCleanupCheatRequest instance)
		{
			var msField = (MemoryStream)ProtocolParser.Stack.Pop();
			// There is no presence check, so field 1 is written on every call.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(MercenaryBaseSingleCleanupCheatRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, MercenaryBaseSingleCleanupCheatRequest instance)
		{
			// The whole message is encoded first so its byte count can be written as a varint
			// ahead of it.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}

}
