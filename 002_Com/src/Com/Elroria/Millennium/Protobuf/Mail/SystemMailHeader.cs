/*
 * Converts a system mail header to and from protocol buffer wire bytes using the ProtocolParser
 * helpers. Three decoding paths share one tag switch. Deserialize reads tags until the stream
 * ends, DeserializeLengthDelimited first reads a varint byte count, and DeserializeLength takes
 * the count from the caller. Each resets Reason and RewardSource before reading and leaves every
 * other field of the passed instance unchanged unless its tag appears. Serialize writes all eight
 * fields in tag order and requires Id, and the byte-array and length-prefixed writers wrap it.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[Serializable()]
	public class SystemMailHeader : IProtoBuf
	{
		/// <summary>
		/// Written as the varint value of field 4 (tag byte 32); on read, numbers outside this list
		/// are kept as plain enum values.
		/// </summary>
		public enum Type
		{
			CHALLENGE_REWARD = 1,
			MTF_CEO_AWARD = 2,
			PURCHASE_CONFIRMATION = 3,
			COMPENSATION = 4,
			MTF_TOP_ALLIANCE_RANKING = 5,
			MTF_TOP_PLAYER_RANKING = 6,
			INTERCEPTIONS_UNLOCKED = 7,
			ONE_TIME_REWARD = 8,
			ALLIANCE_HELP_CHEST = 9,
			EVENT_TOP_RANKING = 10,
			GAME_BONUS = 11,
			MINIGAME = 12
		}

		public enum CompensationReason
		{
			SERVER_MAINTENANCE = 1
		}

		public enum OneTimeRewardSource
		{
			UNKNOWN_REWARD = 0,
			TUTORIAL_FINISHED = 1,
			REGISTRATION = 2,
			ATTACK_MERC_BASE = 3,
			JOIN_ALLIANCE = 4,
			RETURNED_FROM_MINING = 5,
			INTERCEPT = 6,
			WAS_INTERCEPTED = 7,
			MINING_RIG_LEVEL_UP = 8,
			FIRST_DELIVERY = 9,
			BUILD_MANUFACTURE = 10,
			MAIN_BASE_SLOT_UNLOCK = 11
		}

		/// <summary>
		/// The only field Serialize requires; a null Id throws before anything is written.
		/// </summary>
		public string Id;

		public bool Read;

		/// <summary>
		/// Travels as an unsigned 64-bit varint and is cast back to long on read, so negative
		/// values survive a round trip.
		/// </summary>
		public long SecondsSinceReceived;

		public Type type;

		public CompensationReason Reason;

		public OneTimeRewardSource RewardSource;

		public int EventCharacteristicWodId;

		public bool Saved;

		/// <summary>
		/// Fills this existing instance instead of a new one, so fields absent from the buffer keep
		/// their current values, except Reason and RewardSource, which are reset.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return (IProtoBuf)Deserialize(buffer, this);
		}

		public static SystemMailHeader Deserialize(Stream stream)
		{
			SystemMailHeader instance = new SystemMailHeader();
			Deserialize(stream, instance);
			return instance;
		}

		public static SystemMailHeader DeserializeLengthDelimited(Stream stream)
		{
			SystemMailHeader instance = new SystemMailHeader();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SystemMailHeader DeserializeLength(Stream stream, int length)
		{
			SystemMailHeader instance = new SystemMailHeader();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SystemMailHeader Deserialize(byte[] buffer)
		{
			SystemMailHeader instance = new SystemMailHeader();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SystemMailHeader Deserialize(byte[] buffer, SystemMailHeader instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SystemMailHeader Deserialize(Stream stream, SystemMailHeader instance)
		{
			// These defaults apply when tags 40 or 48 are missing, because the loop only assigns
			// fields whose tags it meets.
			instance.Reason = SystemMailHeader.CompensationReason.SERVER_MAINTENANCE;
			instance.RewardSource = SystemMailHeader.OneTimeRewardSource.UNKNOWN_REWARD;
			while (true)
			{
				// A tag byte is the field number shifted left by three plus the wire type. For
				// example, 10 = (1 << 3) | 2 is a length-delimited Id, and 16 = (2 << 3) | 0 is a
				// varint. One byte covers fields 1 to 15.
				int num = stream.ReadByte();
				// With no length given, the stream's end is the normal end of the message.
				if (num == -1)
					break;
				switch (num)
				{
					case 10:
						instance.Id = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Read = ProtocolParser.ReadBool(stream);
						continue;
					case 24:
						instance.SecondsSinceReceived = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.type = (SystemMailHeader.Type)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						// Reason goes through an int cast while the other enums cast straight from
						// ulong; in both cases the value is not range-checked.
						instance.Reason = (SystemMailHeader.CompensationReason)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.RewardSource = (SystemMailHeader.OneTimeRewardSource)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.EventCharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Saved = ProtocolParser.ReadBool(stream);
						continue;
					// An unknown field, another wire type or a multi-byte key is decoded by
					// ReadKey from the byte already read, then its value is skipped. Field 0
					// cannot occur in valid data.
					default:
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public static SystemMailHeader DeserializeLengthDelimited(Stream stream, SystemMailHeader instance)
		{
			instance.Reason = SystemMailHeader.CompensationReason.SERVER_MAINTENANCE;
			instance.RewardSource = SystemMailHeader.OneTimeRewardSource.UNKNOWN_REWARD;
			// The end position is the prefix plus the position after the prefix. For example,
			// prefix 12 read at offset 0 leaves Position 1, so the end is 13. Needs a stream that
			// reports Position.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				// Inside the declared length, running out of bytes is an error rather than a
				// normal end.
				if (num2 == -1)
					throw new EndOfStreamException();
				switch (num2)
				{
					case 10:
						instance.Id = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Read = ProtocolParser.ReadBool(stream);
						continue;
					case 24:
						instance.SecondsSinceReceived = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.type = (SystemMailHeader.Type)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.Reason = (SystemMailHeader.CompensationReason)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.RewardSource = (SystemMailHeader.OneTimeRewardSource)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.EventCharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Saved = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num2, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// A value read across the limit leaves Position past num, which ends the loop; this
			// check rejects that case.
			if (stream.Position != num)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static SystemMailHeader DeserializeLength(Stream stream, int length, SystemMailHeader instance)
		{
			instance.Reason = SystemMailHeader.CompensationReason.SERVER_MAINTENANCE;
			instance.RewardSource = SystemMailHeader.OneTimeRewardSource.UNKNOWN_REWARD;
			// The caller already knows the byte count, so no prefix is read; the rest matches the
			// length-delimited reader.
			long num = stream.Position + (long)length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
					throw new EndOfStreamException();
				switch (num2)
				{
					case 10:
						instance.Id = ProtocolParser.ReadString(stream);
						continue;
					case 16:
						instance.Read = ProtocolParser.ReadBool(stream);
						continue;
					case 24:
						instance.SecondsSinceReceived = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 32:
						instance.type = (SystemMailHeader.Type)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						instance.Reason = (SystemMailHeader.CompensationReason)(int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 48:
						instance.RewardSource = (SystemMailHeader.OneTimeRewardSource)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.EventCharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 64:
						instance.Saved = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)num2, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			if (stream.Position != num)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SystemMailHeader.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SystemMailHeader instance)
		{
			MemoryStream stream1 = ProtocolParser.Stack.Pop();
			// Id is checked here, before any tag is written, so a missing Id leaves the output
			// stream untouched.
			if (instance.Id == null)
				throw new ProtocolBufferException("Id is required by the proto specification.");
			stream.WriteByte(10);
			// The UTF-8 bytes are written after a varint byte count, matching ReadString on the
			// decoding side.
			byte[] bytes1 = Encoding.UTF8.GetBytes(instance.Id);
			ProtocolParser.WriteBytes(stream, bytes1);
			stream.WriteByte(16);
			ProtocolParser.WriteBool(stream, instance.Read);
			stream.WriteByte(24);
			// Every field is written even when it holds its default, so output always carries tags
			// 1 to 8 in ascending order.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsSinceReceived);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.type);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Reason);
			stream.WriteByte(48);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.RewardSource);
			stream.WriteByte(56);
			// A negative id sign-extends to a ten-byte varint; the (int) cast on read truncates it
			// back, so -1 returns as -1.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.EventCharacteristicWodId);
			stream.WriteByte(64);
			ProtocolParser.WriteBool(stream, instance.Saved);
			ProtocolParser.Stack.Push(stream1);
		}

		public static byte[] SerializeToBytes(SystemMailHeader instance)
		{
			// Serializes into a fresh buffer that is disposed after ToArray copies out the bytes.
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Serializing to bytes first gives the exact length for the varint prefix, which
		/// DeserializeLengthDelimited reads back with ReadUInt32.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SystemMailHeader instance)
		{
			byte[] bytes = SystemMailHeader.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
