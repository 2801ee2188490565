/*
 * Reads and writes one alliance member record in protocol buffer wire format: a nested Player
 * message as field 1, a rank id as field 2, a leader-eligibility flag as field 3 and a double as
 * field 4. Three stream readers share the same key switch and differ only in where they stop: at
 * end of stream, at a length read from a varint prefix, or at a length given by the caller. The
 * byte-array and ToObject entry points wrap a MemoryStream around one of these readers. All the
 * writers go through Serialize, which emits the four fields in field order.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Player;
namespace Com.Elroria.Millennium.Protobuf.Alliance
{	
	[Serializable]
	public class AllianceMember : IProtoBuf
	{
		/// <summary>
		/// Required when serializing; Serialize throws before writing anything if it is null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Player.Player Player;
		public int RankWodId;
		public bool                   EligibleToBeAllianceLeader;
		public double                 Might;

		/// <summary>
		/// Fills this existing object rather than a new one, so fields missing from the buffer keep
		/// their current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return AllianceMember.Deserialize(buffer, this);
		}

		public static AllianceMember Deserialize(Stream stream)
		{
			var instance = new AllianceMember();

			AllianceMember.Deserialize(stream, instance);
			return instance;
		}

		public static AllianceMember DeserializeLengthDelimited(Stream stream)
		{
			var instance = new AllianceMember();
			AllianceMember.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AllianceMember DeserializeLength(Stream stream, int length)
		{
			var instance = new AllianceMember();
			AllianceMember.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static AllianceMember Deserialize(byte[] buffer)
		{
			var instance = new AllianceMember();

			using (var ms = new MemoryStream(buffer))
				AllianceMember.Deserialize(ms, instance);
			return instance;
		}

		public static AllianceMember Deserialize(byte[] buffer, AllianceMember instance)
		{
			using (var ms = new MemoryStream(buffer))
				AllianceMember.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte returns -1, so the stream must hold only this message; any
		/// bytes after it would be parsed as further fields.
		/// </summary>
		public static AllianceMember Deserialize(Stream stream, AllianceMember instance)
		{
			var binaryReader = new BinaryReader(stream);
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					// Each case value is a whole single-byte key, (field << 3) | wire type: 10 is
					// field 1 length-delimited, 16 is field 2 varint, 24 is field 3 varint, and 33
					// is field 4 fixed 64-bit.
					case 10:
						// When a Player already exists, the nested message is read into it, so a
						// repeated field 1 merges over the old values instead of replacing the
						// object.
						if (instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 16:
						// Keeping the low 32 bits of the varint undoes the sign extension done
						// when writing, so -1, written as a ten-byte varint, comes back as -1.
						instance.RankWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.EligibleToBeAllianceLeader = ProtocolParser.ReadBool(stream);
						continue;
					case 33:
						// Reads eight little-endian bytes, which is the layout protobuf uses for a
						// double.
						instance.Might = binaryReader.ReadDouble();
						continue;
					default:
						// Keys the switch does not match, including multi-byte keys for higher
						// field numbers, are decoded in full and their values skipped, so unknown
						// fields are tolerated. Protobuf does not allow field number 0, so it
						// throws.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int) field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}

			return instance;
		}

		public static AllianceMember DeserializeLengthDelimited(Stream stream, AllianceMember instance)
		{
			var binaryReader = new BinaryReader(stream);
			// The prefix counts only the bytes after itself, so adding Position after reading it
			// gives the absolute end. For example, a prefix of 20 that finishes at position 5 puts
			// the limit at 25. The stream must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit is the normal exit; landing beyond it means a
				// field ran over the message boundary.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Reaching the end of the stream before the limit means the message was cut short.
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 16:
						instance.RankWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.EligibleToBeAllianceLeader = ProtocolParser.ReadBool(stream);
						continue;
					case 33:
						instance.Might = binaryReader.ReadDouble();
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static AllianceMember DeserializeLength(Stream stream, int length, AllianceMember instance)
		{
			var binaryReader = new BinaryReader(stream);
			// The caller supplies the byte count here in place of a prefix, so no length is read
			// from the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 10:
						if (instance.Player == null)
							instance.Player = Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Player.Player.DeserializeLengthDelimited(stream, instance.Player);
						continue;
					case 16:
						instance.RankWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 24:
						instance.EligibleToBeAllianceLeader = ProtocolParser.ReadBool(stream);
						continue;
					case 33:
						instance.Might = binaryReader.ReadDouble();
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if ((int)field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return AllianceMember.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, AllianceMember instance)
		{
			var binaryWriter = new BinaryWriter(stream);
			// Borrows a scratch buffer from ProtocolParser's shared pool; it is pushed back at the
			// end.
			var intStack = ProtocolParser.Stack.Pop();
			if (instance.Player == null)
				throw new ProtocolBufferException("Player is required by the proto specification.");
			// The Player bytes go to the scratch buffer first, because field 1 must have its
			// length written before its content.
			stream.WriteByte((byte)10);
			// Clearing the pooled buffer drops whatever an earlier user left in it.
			intStack.SetLength(0L);
			Com.Elroria.Millennium.Protobuf.Player.Player.Serialize(intStack, instance.Player);

			uint length1 = (uint)intStack.Length;
			ProtocolParser.WriteUInt32(stream, length1);
			intStack.WriteTo(stream);
			stream.WriteByte((byte)16);
			// Casting a negative int to ulong sign-extends it, so a negative rank takes ten bytes
			// on the wire.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RankWodId);
			stream.WriteByte((byte)24);
			ProtocolParser.WriteBool(stream, instance.EligibleToBeAllianceLeader);
			stream.WriteByte((byte)33);
			// All four fields are written every time, even when they are zero or false.
			binaryWriter.Write(instance.Might);
			ProtocolParser.Stack.Push(intStack);
		}

		public static byte[] SerializeToBytes(AllianceMember instance)
		{
			using (var ms = new MemoryStream())
			{
				AllianceMember.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, AllianceMember instance)
		{
			// Serializing to an array first gives the byte count for the varint prefix that
			// DeserializeLengthDelimited expects.
			byte[] bytes = AllianceMember.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
	
}
