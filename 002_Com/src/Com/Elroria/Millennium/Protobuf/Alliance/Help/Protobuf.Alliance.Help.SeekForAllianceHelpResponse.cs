/*
 * Encodes and decodes a protocol buffer message with three length-delimited fields: an error
 * (field 1), a repeated list of helps (field 2) and a daily help bar (field 3). Every decode entry
 * point creates or takes an instance and funnels into one of three loops. The loops differ only in
 * where they stop: at end of stream, after a varint length prefix, or after a length the caller
 * gives. Each loop dispatches on the tag byte, merges singular sub-messages into any existing
 * object, appends list entries and skips unknown fields. Encoding writes the fields in number
 * order, buffering each sub-message in a pooled scratch stream so its length can be written first.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Help
{
	[Serializable]
	public class SeekForAllianceHelpResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1; stays null when the input has no field 1, and is omitted from the output when
		/// null.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Field 2, repeated: decoding appends to this list without clearing it, so decoding into a
		/// reused instance keeps the entries it already held.
		/// </summary>
		public List<AllianceHelp> Helps;

		/// <summary>
		/// Field 3; like Error, a second occurrence in the input is merged into the existing object
		/// rather than replacing it.
		/// </summary>
		public DailyAllianceHelpBar DailyFundsloyaltyHelpBar;

		/// <summary>
		/// Decodes into this same object rather than a new one, so existing field values are merged
		/// with the buffer's contents, not replaced by them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return SeekForAllianceHelpResponse.Deserialize(buffer, this);
		}

		public static SeekForAllianceHelpResponse Deserialize(Stream stream)
		{
			SeekForAllianceHelpResponse instance = new SeekForAllianceHelpResponse();
			SeekForAllianceHelpResponse.Deserialize(stream, instance);
			return instance;
		}

		public static SeekForAllianceHelpResponse DeserializeLengthDelimited(Stream stream)
		{
			SeekForAllianceHelpResponse instance = new SeekForAllianceHelpResponse();
			SeekForAllianceHelpResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// For a message whose byte length the caller already knows, for example from an outer
		/// frame, instead of reading a length prefix.
		/// </summary>
		public static SeekForAllianceHelpResponse DeserializeLength(Stream stream, int length)
		{
			SeekForAllianceHelpResponse instance = new SeekForAllianceHelpResponse();
			SeekForAllianceHelpResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SeekForAllianceHelpResponse Deserialize(byte[] buffer)
		{
			SeekForAllianceHelpResponse instance = new SeekForAllianceHelpResponse();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				SeekForAllianceHelpResponse.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		public static SeekForAllianceHelpResponse Deserialize(byte[] buffer, SeekForAllianceHelpResponse instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				SeekForAllianceHelpResponse.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads until the stream returns -1, so the message must fill the rest of the stream; use
		/// the length-bound variants when more data follows.
		/// </summary>
		public static SeekForAllianceHelpResponse Deserialize(Stream stream, SeekForAllianceHelpResponse instance)
		{
			// The list is created before reading so field 2 entries can be appended; even an empty
			// message leaves an empty list here, never null.
			if (instance.Helps == null)
			{
				instance.Helps = new List<AllianceHelp>();
			}
			int num;
			while ((num = stream.ReadByte()) != -1)
			{
				switch (num)
				{
				// Tag byte 10 is (1 << 3) | 2: field 1 with wire type 2, length-delimited.
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				// Tag 18 = (2 << 3) | 2, field 2; each occurrence adds one element.
				case 18:
					instance.Helps.Add(AllianceHelp.DeserializeLengthDelimited(stream));
					continue;
				// Tag 26 = (3 << 3) | 2, field 3.
				case 26:
					if (instance.DailyFundsloyaltyHelpBar == null)
					{
						instance.DailyFundsloyaltyHelpBar = DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
					}
					else
					{
						DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
					}
					continue;
				}
				// Any other byte starts the key of an unknown or differently typed field. ReadKey
				// decodes the key from the byte already consumed, so SkipKey can discard the value
				// by its wire type.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				// A field number of 0 is never valid (for example, a stray zero byte), so it is
				// treated as corrupt input rather than skipped.
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static SeekForAllianceHelpResponse DeserializeLengthDelimited(Stream stream, SeekForAllianceHelpResponse instance)
		{
			if (instance.Helps == null)
			{
				instance.Helps = new List<AllianceHelp>();
			}
			// The limit is the varint length prefix plus the position after reading it. For
			// example, a prefix of 5 read from position 0 leaves the position at 1, so reading
			// stops at 6. The stream must report Position.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			int num2;
			while (stream.Position < num)
			{
				// Running out of data before the limit means the prefix promised more bytes than
				// exist.
				if ((num2 = stream.ReadByte()) == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					instance.Helps.Add(AllianceHelp.DeserializeLengthDelimited(stream));
					continue;
				case 26:
					if (instance.DailyFundsloyaltyHelpBar == null)
					{
						instance.DailyFundsloyaltyHelpBar = DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
					}
					else
					{
						DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
					}
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			// A sub-message or skipped value that ran past the limit leaves Position beyond it,
			// and that is rejected.
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public static SeekForAllianceHelpResponse DeserializeLength(Stream stream, int length, SeekForAllianceHelpResponse instance)
		{
			if (instance.Helps == null)
			{
				instance.Helps = new List<AllianceHelp>();
			}
			// Same loop as the prefixed variant, but the limit is the caller's length counted from
			// the current position.
			long num = stream.Position + (long)length;
			int num2;
			while (stream.Position < num)
			{
				if ((num2 = stream.ReadByte()) == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
					continue;
				case 18:
					instance.Helps.Add(AllianceHelp.DeserializeLengthDelimited(stream));
					continue;
				case 26:
					if (instance.DailyFundsloyaltyHelpBar == null)
					{
						instance.DailyFundsloyaltyHelpBar = DailyAllianceHelpBar.DeserializeLengthDelimited(stream);
					}
					else
					{
						DailyAllianceHelpBar.DeserializeLengthDelimited(stream, instance.DailyFundsloyaltyHelpBar);
					}
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SeekForAllianceHelpResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SeekForAllianceHelpResponse instance)
		{
			// Takes a scratch stream from the shared pool and pushes it back at the end. Each
			// sub-message is written into it first because its length must precede its bytes in
			// the output.
			MemoryStream ms = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing before each use discards the previous sub-message's bytes.
				ms.SetLength(0L);
				ErrorMessage.Serialize(ms, instance.Error);
				uint num = (uint)ms.Length;
				ProtocolParser.WriteUInt32(stream, num);
				ms.WriteTo(stream);
			}
			// A null list writes nothing, and so does an empty one, so both decode back as an
			// empty list.
			if (instance.Helps != null)
			{
				foreach (AllianceHelp current in instance.Helps)
				{
					stream.WriteByte(18);
					ms.SetLength(0L);
					AllianceHelp.Serialize(ms, current);
					uint num = (uint)ms.Length;
					ProtocolParser.WriteUInt32(stream, num);
					ms.WriteTo(stream);
				}
			}
			if (instance.DailyFundsloyaltyHelpBar != null)
			{
				stream.WriteByte(26);
				ms.SetLength(0L);
				DailyAllianceHelpBar.Serialize(ms, instance.DailyFundsloyaltyHelpBar);
				uint num = (uint)ms.Length;
				ProtocolParser.WriteUInt32(stream, num);
				ms.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(ms);
		}

		/// <summary>
		/// Serializes into a fresh in-memory stream and copies out its bytes; the result carries no
		/// length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(SeekForAllianceHelpResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SeekForAllianceHelpResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		public static void SerializeLengthDelimited(Stream stream, SeekForAllianceHelpResponse instance)
		{
			// The whole message is encoded first so its byte count is known for the prefix that
			// DeserializeLengthDelimited reads back.
			byte[] array = SeekForAllianceHelpResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}

		public SeekForAllianceHelpResponse()
		{
		}
	}
}
