/*
 * Carries an alliance id and a list of BlockUnblockAllianceParameters entries, encoded as protobuf
 * with field 1 as a varint and field 2 repeated, one length-delimited nested message per entry.
 * The readers decode each entry with BlockUnblockAllianceParameters.DeserializeLengthDelimited and
 * append it to TargetAlliances. Serialize writes each entry into a scratch MemoryStream borrowed
 * from ProtocolParser.Stack, so the entry's byte length is known before its body is copied out.
 * The stream, length-prefixed and explicit-length readers differ only in their stop condition.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Xml.Serialization;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	[global::System.Serializable]
	public class BlockUnblockAllianceRequest : IProtoBuf
	{
		/// <summary>
		/// Wire field 1, a varint, always written.
		/// </summary>
		public long AllianceId;
		/// <summary>
		/// Wire field 2, repeated. A null list is written as zero entries, and every reader
		/// replaces null with an empty list before parsing, so it is non-null after any Deserialize
		/// call.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters> TargetAlliances;

		#region implemented abstract members of IProtoBuf

		public IProtoBuf ToObject (byte[] buffer)
		{
			// The list is never cleared, so calling this on an object that already holds entries
			// appends the decoded entries after them.
			return BlockUnblockAllianceRequest.Deserialize (buffer, this);
		}

		public static BlockUnblockAllianceRequest Deserialize(Stream stream)
		{
			BlockUnblockAllianceRequest instance = new BlockUnblockAllianceRequest();
			BlockUnblockAllianceRequest.Deserialize(stream, instance);
			return instance;
		}
		public static BlockUnblockAllianceRequest DeserializeLengthDelimited(Stream stream)
		{
			BlockUnblockAllianceRequest instance = new BlockUnblockAllianceRequest();
			BlockUnblockAllianceRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static BlockUnblockAllianceRequest DeserializeLength(Stream stream, int length)
		{
			BlockUnblockAllianceRequest instance = new BlockUnblockAllianceRequest();
			BlockUnblockAllianceRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static BlockUnblockAllianceRequest Deserialize(byte[] buffer)
		{
			BlockUnblockAllianceRequest instance = new BlockUnblockAllianceRequest ();
			using (var ms = new MemoryStream (buffer))
				BlockUnblockAllianceRequest.Deserialize (ms, instance);
			return instance;
		}

		public static BlockUnblockAllianceRequest Deserialize(byte[] buffer, BlockUnblockAllianceRequest instance)
		{
			using (var ms = new MemoryStream (buffer))
				BlockUnblockAllianceRequest.Deserialize(ms, instance);
			return instance;
		}

		public static BlockUnblockAllianceRequest Deserialize(Stream stream, BlockUnblockAllianceRequest instance)
		{
			// The list is created here so that case 18 can add to it. Existing entries are kept.
			if(instance.TargetAlliances == null)
				instance.TargetAlliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters>();
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
					break;
				switch (num)
				{
					case 8:
						instance.AllianceId =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						// Key 18 is (2 << 3) | 2. Each occurrence is one entry, read with its own
						// length prefix, so entries end up in wire order.
						instance.TargetAlliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters.DeserializeLengthDelimited(stream));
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

		public static BlockUnblockAllianceRequest DeserializeLengthDelimited(Stream stream, BlockUnblockAllianceRequest instance)
		{
			if(instance.TargetAlliances == null)
				instance.TargetAlliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters>();
			long length = ProtocolParser.ReadUInt32(stream);
			// A prefix of 12 read at Position 3 makes 15 the end position. The nested entry reads
			// advance Position too, so they count toward this limit.
			length += stream.Position;
			while (true)
			{
				if (stream.Position >= length)
				{
					if (stream.Position != length)
						throw new ProtocolBufferException("Read past max limit");
					break;
				}
				int num = stream.ReadByte();
				if (num == -1)
					throw new EndOfStreamException();
				switch (num)
				{
					case 8:
						instance.AllianceId =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.TargetAlliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters.DeserializeLengthDelimited(stream));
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

		public static BlockUnblockAllianceRequest DeserializeLength(Stream stream, int length, BlockUnblockAllianceRequest instance)
		{
			if(instance.TargetAlliances == null)
				instance.TargetAlliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters>();
			// No prefix is read here. The caller's length alone sets the end, and an entry that
			// runs past it throws.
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
						instance.AllianceId =(long) ProtocolParser.ReadUInt64(stream);
						continue;
					case 18:
						instance.TargetAlliances.Add(Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters.DeserializeLengthDelimited(stream));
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
		public static void Serialize(Stream stream, BlockUnblockAllianceRequest instance)
		{
			// This scratch buffer is taken from ProtocolParser's shared stack and pushed back
			// after the last entry.
			MemoryStream _memStream = ProtocolParser.Stack.Pop();
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
			if(instance.TargetAlliances != null)
			{
				foreach(var item in instance.TargetAlliances)
				{
					stream.WriteByte((byte)18);
					// The buffer is emptied before each entry so the measured length covers only
					// that entry; otherwise lengths would add up across entries.
					_memStream.SetLength(0L);
					// This nested Serialize pops a different buffer from the stack for itself, so
					// it writes into _memStream without replacing it.
					Com.Elroria.Millennium.Protobuf.Alliance.Recruitment.BlockUnblockAllianceParameters.Serialize(_memStream, item);
					uint num = (uint) _memStream.Length;
					// An entry that encodes to 4 bytes goes out as 12 04 followed by those 4
					// bytes.
					ProtocolParser.WriteUInt32(stream, num);
					_memStream.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(_memStream);
		}
		public static byte[] SerializeToBytes(BlockUnblockAllianceRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				BlockUnblockAllianceRequest.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, BlockUnblockAllianceRequest instance)
		{
			// The whole body is built in a separate array first, so its length is known before the
			// prefix is written.
			byte[] buffer = BlockUnblockAllianceRequest.SerializeToBytes(instance);
			uint length = (uint)buffer.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(buffer, 0, buffer.Length);
		}

		#endregion
	}

}
