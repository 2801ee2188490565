/*
 * Reads and writes a two-integer protocol buffers message, field 1 as a 64-bit varint and field 2
 * as a 32-bit value sent as a varint. The static Deserialize overloads all end in one of three
 * loops. One reads to the end of the stream, one reads a varint length prefix first, and one uses
 * a length the caller passes in. Serialize writes the raw fields. SerializeLengthDelimited wraps
 * that output in a varint length prefix so it can be embedded in a larger message.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Catalog
{
	[global::System.Serializable]
	public class AddItemToAllianceWishListRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, varint wire type, tag byte 8. A negative value is cast to ulong on write, so it
		/// takes the full 10-byte varint.
		/// </summary>
		public long AllianceId;

		/// <summary>
		/// Field 2, tag byte 16. It is read as a 64-bit varint and cast to int, which keeps only
		/// the low 32 bits.
		/// </summary>
		public int ItemWodId;
		/// <summary>
		/// Fills this object rather than a new one, so any field missing from the buffer keeps the
		/// value it already had.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static AddItemToAllianceWishListRequest Deserialize(Stream stream)
		{
			var instance = new AddItemToAllianceWishListRequest();
			Deserialize(stream, instance);
			return instance;
		}
		public static AddItemToAllianceWishListRequest DeserializeLengthDelimited(Stream stream)
		{
			AddItemToAllianceWishListRequest instance = new AddItemToAllianceWishListRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static AddItemToAllianceWishListRequest DeserializeLength(Stream stream, int length)
		{
			AddItemToAllianceWishListRequest instance = new AddItemToAllianceWishListRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static AddItemToAllianceWishListRequest Deserialize(byte[] buffer)
		{
			var instance = new AddItemToAllianceWishListRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static AddItemToAllianceWishListRequest Deserialize(byte[] buffer, AddItemToAllianceWishListRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		/// <summary>
		/// Nothing bounds this loop except the end of the stream, so the stream must hold this
		/// message and nothing after it.
		/// </summary>
		public static AddItemToAllianceWishListRequest Deserialize(Stream stream, AddItemToAllianceWishListRequest instance)
		{
			while (true)
			{
				int t = stream.ReadByte();
				switch (t)
				{
					case -1:
						return instance;

					case 8:
						// Tag 8 is (1 << 3) | 0, which is field 1 with varint wire type. A second
						// occurrence overwrites the first.
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ItemWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Tags of more than one byte, and known field numbers with an unexpected
						// wire type, land here. ReadKey finishes decoding the key from the byte
						// already read, and SkipKey passes over the value.
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		public static AddItemToAllianceWishListRequest DeserializeLengthDelimited(Stream stream, AddItemToAllianceWishListRequest instance)
		{
			// The varint prefix gives the body length, and adding the current Position turns it
			// into an absolute end offset. The stream must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int t = stream.ReadByte();
				if (t == -1)
					throw new EndOfStreamException();
				switch (t)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ItemWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A field whose value runs past the prefixed length leaves Position beyond the limit,
			// and this check turns that into an error.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static AddItemToAllianceWishListRequest DeserializeLength(Stream stream, int length, AddItemToAllianceWishListRequest instance)
		{
			// The caller supplies the length, so no prefix is read here.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int t = stream.ReadByte();
				if (t == -1)
					throw new EndOfStreamException();
				switch (t)
				{
					case 8:
						instance.AllianceId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ItemWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)t, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, AddItemToAllianceWishListRequest instance)
		{
			// Borrows a scratch stream from the shared ProtocolParser stack and pushes it back at
			// the end, so the stack keeps its size.
			var msField = ProtocolParser.Stack.Pop();
			// Both fields are written even when zero. AllianceId 300 and ItemWodId 5 give the
			// bytes 08 AC 02 10 05.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ItemWodId);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(AddItemToAllianceWishListRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AddItemToAllianceWishListRequest instance)
		{
			// The body is serialized first so its length is known before the prefix. The 5-byte
			// example body above becomes 05 08 AC 02 10 05.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}

}
