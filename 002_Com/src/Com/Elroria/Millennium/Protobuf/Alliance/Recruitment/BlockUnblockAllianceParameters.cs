/*
 * Holds one alliance id and one AllianceBlockAlliance enum value, and converts them to and from
 * the protobuf wire format through SilentOrbit's ProtocolParser. Serialize writes field 1 and
 * field 2 as varints. SerializeLengthDelimited puts the byte length in front of that output so the
 * message can be nested; BlockUnblockAllianceRequest reads each of its list entries back with
 * DeserializeLengthDelimited. The three reader families share one field switch and differ only in
 * where they stop: at end of stream, at a varint length prefix, or at a length the caller gives.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Xml.Serialization;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	[global::System.Serializable]
	public class BlockUnblockAllianceParameters : IProtoBuf
	{
		/// <summary>
		/// Wire field 1, a varint; its key byte 8 is (1 &lt;&lt; 3) | 0.
		/// </summary>
		public long TargetAllianceId;
		/// <summary>
		/// Wire field 2, a varint whose key byte is 16. It is stored as the enum's underlying
		/// number, so a number the enum does not name is kept unchanged.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockAlliance ShouldBlockAlliance;

		#region implemented abstract members of IProtoBuf

		/// <summary>
		/// Overwrites this object's fields from buffer and returns this same object rather than a
		/// new one.
		/// </summary>
		public IProtoBuf ToObject (byte[] buffer)
		{
			return BlockUnblockAllianceParameters.Deserialize (buffer, this);
		}

		public static BlockUnblockAllianceParameters Deserialize(Stream stream)
		{
			BlockUnblockAllianceParameters instance = new BlockUnblockAllianceParameters();
			BlockUnblockAllianceParameters.Deserialize(stream, instance);
			return instance;
		}
		public static BlockUnblockAllianceParameters DeserializeLengthDelimited(Stream stream)
		{
			BlockUnblockAllianceParameters instance = new BlockUnblockAllianceParameters();
			BlockUnblockAllianceParameters.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static BlockUnblockAllianceParameters DeserializeLength(Stream stream, int length)
		{
			BlockUnblockAllianceParameters instance = new BlockUnblockAllianceParameters();
			BlockUnblockAllianceParameters.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static BlockUnblockAllianceParameters Deserialize(byte[] buffer)
		{
			BlockUnblockAllianceParameters instance = new BlockUnblockAllianceParameters ();
			using (var ms = new MemoryStream (buffer))
				BlockUnblockAllianceParameters.Deserialize (ms, instance);
			return instance;
		}

		public static BlockUnblockAllianceParameters Deserialize(byte[] buffer, BlockUnblockAllianceParameters instance)
		{
			using (var ms = new MemoryStream (buffer))
				BlockUnblockAllianceParameters.Deserialize(ms, instance);
			return instance;
		}

		public static BlockUnblockAllianceParameters Deserialize(Stream stream, BlockUnblockAllianceParameters instance)
		{
			while (true)
			{
				// ReadByte returns -1 only at end of stream, so this overload treats the whole
				// rest of the stream as one message.
				int num = stream.ReadByte();
				if (num == -1)
					break;
				switch (num)
				{
					case 8:
						instance.TargetAllianceId =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ShouldBlockAlliance =(global::Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockAlliance) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Any key other than 8 or 16, including keys longer than one byte, is
						// parsed in full and its value skipped, so unknown fields are ignored.
						// Field number 0 is never valid and stops parsing with an exception.
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static BlockUnblockAllianceParameters DeserializeLengthDelimited(Stream stream, BlockUnblockAllianceParameters instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			// Turns the prefix into an absolute end position: a prefix of 4 read when Position is
			// 10 gives 14. This needs a stream that can report Position.
			length += stream.Position;
			while (true)
			{
				if (stream.Position >= length)
				{
					// Landing beyond the end means a value ran across the declared boundary.
					if (stream.Position != length)
						throw new ProtocolBufferException("Read past max limit");
					break;
				}
				int num = stream.ReadByte();
				// Running out of bytes before the declared end is an error here, unlike in
				// Deserialize(Stream).
				if (num == -1)
					throw new EndOfStreamException();
				switch (num)
				{
					case 8:
						instance.TargetAllianceId =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ShouldBlockAlliance =(global::Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockAlliance) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static BlockUnblockAllianceParameters DeserializeLength(Stream stream, int length, BlockUnblockAllianceParameters instance)
		{
			// Same stop rule as DeserializeLengthDelimited, but the caller supplies the length, so
			// no prefix is read from the stream.
			long endPosition = stream.Position + length;
			while (true)
			{
				if (stream.Position >= endPosition)
				{
					if (stream.Position != endPosition)
						throw new ProtocolBufferException("Read past max limit");
					break;
				}
				int num = stream.ReadByte();
				if (num == -1)
					throw new EndOfStreamException();
				switch (num)
				{
					case 8:
						instance.TargetAllianceId =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.ShouldBlockAlliance =(global::Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.AllianceBlockAlliance) ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0U)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		public byte[] ToBytes ()
		{
			return SerializeToBytes (this);
		}
		public static void Serialize(Stream stream, BlockUnblockAllianceParameters instance)
		{
			MemoryStream _memStream = ProtocolParser.Stack.Pop();
			stream.WriteByte((byte)8);
			// Both fields are always written, even when zero: id 5 and an enum number of 1 give
			// the four bytes 08 05 10 01. A negative id becomes a large ulong and so a ten-byte
			// varint.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TargetAllianceId);
			stream.WriteByte((byte)16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.ShouldBlockAlliance);
			ProtocolParser.Stack.Push(_memStream);
		}
		public static byte[] SerializeToBytes(BlockUnblockAllianceParameters instance)
		{
			using (var ms = new MemoryStream())
			{
				BlockUnblockAllianceParameters.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, BlockUnblockAllianceParameters instance)
		{
			byte[] buffer = BlockUnblockAllianceParameters.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			// The length goes first as a varint: a four-byte body is written as 04 followed by the
			// body, five bytes in all.
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}

}
