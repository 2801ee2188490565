/*
 * Reads and writes a protocol-buffer message holding an optional ErrorMessage (field 1), a
 * repeated Alliance list (field 2) and two repeated AllianceInvitation lists (fields 3 and 4). All
 * the deserialize entry points lead to one of three copies of the same dispatch loop, which differ
 * only in where they stop: at end of stream, at a varint length prefix, or at a length the caller
 * gives. Each loop switches on the first key byte, appends decoded elements to the lists, merges a
 * repeated error into the existing one, and skips unknown fields. Serialize frames each nested
 * message as tag byte, varint length and body, measuring the body in a scratch MemoryStream
 * borrowed from ProtocolParser.Stack.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	[Serializable]
	public class GetAllianceCandidatesForPlayerResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 10; null means absent, and Serialize then writes nothing for it.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Field 2, tag byte 18; one length-prefixed Alliance per entry, written in list order.
		/// </summary>
		public List<Alliance> ListAllianceCandidates;

		/// <summary>
		/// Field 3, tag byte 26; Serialize skips the list when it is null and writes nothing when
		/// it is empty.
		/// </summary>
		public List<AllianceInvitation> ListAlliancesInvitation;

		/// <summary>
		/// Field 4, tag byte 34; it has the same element type as field 3, so only the tag tells the
		/// two lists apart on the wire.
		/// </summary>
		public List<AllianceInvitation> ListAlliancesApplication;

		public GetAllianceCandidatesForPlayerResponse()
		{
		}

		/// <summary>
		/// Decodes into this object rather than a new one, so entries already in the lists are kept
		/// and the decoded ones are appended after them.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return GetAllianceCandidatesForPlayerResponse.Deserialize(buffer, this);
		}

		/// <summary>
		/// Consumes the stream to its end; use the length-delimited or length-bounded forms when
		/// more data follows the message.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse Deserialize(Stream stream)
		{
			GetAllianceCandidatesForPlayerResponse getAllianceCandidatesForPlayerResponse = new GetAllianceCandidatesForPlayerResponse();
			GetAllianceCandidatesForPlayerResponse.Deserialize(stream, getAllianceCandidatesForPlayerResponse);
			return getAllianceCandidatesForPlayerResponse;
		}

		/// <summary>
		/// Expects a varint byte count before the message body, in the form
		/// SerializeLengthDelimited writes.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse DeserializeLengthDelimited(Stream stream)
		{
			GetAllianceCandidatesForPlayerResponse getAllianceCandidatesForPlayerResponse = new GetAllianceCandidatesForPlayerResponse();
			GetAllianceCandidatesForPlayerResponse.DeserializeLengthDelimited(stream, getAllianceCandidatesForPlayerResponse);
			return getAllianceCandidatesForPlayerResponse;
		}

		/// <summary>
		/// Reads exactly length bytes from the current position; the caller supplies the size, and
		/// no prefix is read.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse DeserializeLength(Stream stream, int length)
		{
			GetAllianceCandidatesForPlayerResponse getAllianceCandidatesForPlayerResponse = new GetAllianceCandidatesForPlayerResponse();
			GetAllianceCandidatesForPlayerResponse.DeserializeLength(stream, length, getAllianceCandidatesForPlayerResponse);
			return getAllianceCandidatesForPlayerResponse;
		}

		/// <summary>
		/// Reads the MemoryStream to its end, so the buffer must hold this one message and nothing
		/// after it.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse Deserialize(byte[] buffer)
		{
			GetAllianceCandidatesForPlayerResponse getAllianceCandidatesForPlayerResponse = new GetAllianceCandidatesForPlayerResponse();
			MemoryStream memoryStream = new MemoryStream(buffer);
			try
			{
				GetAllianceCandidatesForPlayerResponse.Deserialize(memoryStream, getAllianceCandidatesForPlayerResponse);
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
			return getAllianceCandidatesForPlayerResponse;
		}

		public static GetAllianceCandidatesForPlayerResponse Deserialize(byte[] buffer, GetAllianceCandidatesForPlayerResponse instance)
		{
			MemoryStream memoryStream = new MemoryStream(buffer);
			try
			{
				GetAllianceCandidatesForPlayerResponse.Deserialize(memoryStream, instance);
			}
			finally
			{
				if (memoryStream != null)
				{
					((IDisposable)memoryStream).Dispose();
				}
			}
			return instance;
		}

		/// <summary>
		/// Lists are created here when null, so callers may pass a fresh instance; lists that
		/// already exist are appended to, not cleared.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse Deserialize(Stream stream, GetAllianceCandidatesForPlayerResponse instance)
		{
			if (instance.ListAllianceCandidates == null)
			{
				instance.ListAllianceCandidates = new List<Alliance>();
			}
			if (instance.ListAlliancesInvitation == null)
			{
				instance.ListAlliancesInvitation = new List<AllianceInvitation>();
			}
			if (instance.ListAlliancesApplication == null)
			{
				instance.ListAlliancesApplication = new List<AllianceInvitation>();
			}
			while (true)
			{
				// The byte read is the first byte of a field key; -1 means the stream ended
				// between fields, which is the only way this loop ends without an exception.
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
				// 10 is field 1 with wire type 2 (1 << 3 | 2): a length-prefixed ErrorMessage.
				case 10:
				{
					// A second field-1 occurrence merges into the existing ErrorMessage instead of
					// replacing it.
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						continue;
					}
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				// Bytes that are not known tags are decoded as a full key by
				// ProtocolParser.ReadKey and skipped according to their wire type, so fields this
				// class does not know are passed over; a key with field number 0 aborts the read.
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				// 18 is field 2 with wire type 2; each occurrence appends one Alliance.
				case 18:
				{
					instance.ListAllianceCandidates.Add(Alliance.DeserializeLengthDelimited(stream));
					continue;
				}
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field2 = key.Field;
					if (field2 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				// 26 is field 3 with wire type 2; each occurrence appends one invitation to
				// ListAlliancesInvitation.
				case 26:
				{
					instance.ListAlliancesInvitation.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
					continue;
				}
				}
				// Every byte not matched by the switch arrives here, including 0–9 and any byte
				// from 27 up; only 34 (field 4, wire type 2) is decoded, and the rest take the
				// same skip path, so byte 0 throws.
				if (num != 34)
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field3 = key.Field;
					if (field3 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				instance.ListAlliancesApplication.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
			}
			return instance;
		}

		/// <summary>
		/// Reads a varint length prefix, then decodes fields until Position reaches the end that
		/// the prefix implies; the stream must allow reading Position.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse DeserializeLengthDelimited(Stream stream, GetAllianceCandidatesForPlayerResponse instance)
		{
			if (instance.ListAllianceCandidates == null)
			{
				instance.ListAllianceCandidates = new List<Alliance>();
			}
			if (instance.ListAlliancesInvitation == null)
			{
				instance.ListAlliancesInvitation = new List<AllianceInvitation>();
			}
			if (instance.ListAlliancesApplication == null)
			{
				instance.ListAlliancesApplication = new List<AllianceInvitation>();
			}
			// The length is counted from the position after the prefix: at position 0 with prefix
			// byte 5, Position becomes 1 and the end is 6.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				if (stream.Position >= num)
				{
					break;
				}
				int num2 = stream.ReadByte();
				// Running out of data before the announced end is an error here, unlike the
				// unbounded Deserialize.
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						continue;
					}
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 18:
				{
					instance.ListAllianceCandidates.Add(Alliance.DeserializeLengthDelimited(stream));
					continue;
				}
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field2 = key.Field;
					if (field2 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 26:
				{
					instance.ListAlliancesInvitation.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
					continue;
				}
				}
				if (num2 != 34)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field3 = key.Field;
					if (field3 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				else
				{
					instance.ListAlliancesApplication.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
				}
			}
			// A field that runs past the end, such as a nested message whose own length overshoots
			// it, leaves Position beyond num and is rejected.
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		/// <summary>
		/// Same loop as DeserializeLengthDelimited, except that the byte count comes from the
		/// caller; with length 0 the loop never runs.
		/// </summary>
		public static GetAllianceCandidatesForPlayerResponse DeserializeLength(Stream stream, int length, GetAllianceCandidatesForPlayerResponse instance)
		{
			if (instance.ListAllianceCandidates == null)
			{
				instance.ListAllianceCandidates = new List<Alliance>();
			}
			if (instance.ListAlliancesInvitation == null)
			{
				instance.ListAlliancesInvitation = new List<AllianceInvitation>();
			}
			if (instance.ListAlliancesApplication == null)
			{
				instance.ListAlliancesApplication = new List<AllianceInvitation>();
			}
			long num = stream.Position + (long)length;
			while (true)
			{
				if (stream.Position >= num)
				{
					break;
				}
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 10:
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						continue;
					}
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 18:
				{
					instance.ListAllianceCandidates.Add(Alliance.DeserializeLengthDelimited(stream));
					continue;
				}
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field2 = key.Field;
					if (field2 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				case 26:
				{
					instance.ListAlliancesInvitation.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
					continue;
				}
				}
				if (num2 != 34)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field3 = key.Field;
					if (field3 != 0u)
					{
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					else
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
				}
				else
				{
					instance.ListAlliancesApplication.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
				}
			}
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public byte[] ToBytes()
		{
			return GetAllianceCandidatesForPlayerResponse.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes the fields in number order, 1 through 4, with no length prefix for the message as
		/// a whole.
		/// </summary>
		public static void Serialize(Stream stream, GetAllianceCandidatesForPlayerResponse instance)
		{
			// The scratch stream comes from a stack shared through ProtocolParser and goes back at
			// the end; each nested message is written into it first so its byte length is known
			// before the tag and length go out.
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				((Stream)memoryStream).SetLength(0L);
				ErrorMessage.Serialize(memoryStream, instance.Error);
				// SetLength(0) just before this empties the scratch stream, so this length covers
				// the current nested message only; a 7-byte ErrorMessage is written as 10, 7 and
				// then its 7 bytes.
				uint num = (uint)((Stream)memoryStream).Length;
				ProtocolParser.WriteUInt32(stream, num);
				memoryStream.WriteTo(stream);
			}
			if (instance.ListAllianceCandidates != null)
			{
				// One tag, length and body per element; because decoding creates empty lists, a
				// null list and an empty list come back the same.
				foreach (Alliance current in instance.ListAllianceCandidates)
				{
					stream.WriteByte(18);
					((Stream)memoryStream).SetLength(0L);
					Alliance.Serialize(memoryStream, current);
					uint num2 = (uint)((Stream)memoryStream).Length;
					ProtocolParser.WriteUInt32(stream, num2);
					memoryStream.WriteTo(stream);
				}
			}
			if (instance.ListAlliancesInvitation != null)
			{
				foreach (AllianceInvitation current2 in instance.ListAlliancesInvitation)
				{
					stream.WriteByte(26);
					((Stream)memoryStream).SetLength(0L);
					AllianceInvitation.Serialize(memoryStream, current2);
					uint num3 = (uint)((Stream)memoryStream).Length;
					ProtocolParser.WriteUInt32(stream, num3);
					memoryStream.WriteTo(stream);
				}
			}
			// Same framing as field 3, with tag 34 instead of 26.
			if (instance.ListAlliancesApplication != null)
			{
				foreach (AllianceInvitation current3 in instance.ListAlliancesApplication)
				{
					stream.WriteByte(34);
					((Stream)memoryStream).SetLength(0L);
					AllianceInvitation.Serialize(memoryStream, current3);
					uint num4 = (uint)((Stream)memoryStream).Length;
					ProtocolParser.WriteUInt32(stream, num4);
					memoryStream.WriteTo(stream);
				}
			}
			// Pushing the scratch stream back lets later Serialize calls reuse it.
			ProtocolParser.Stack.Push(memoryStream);
		}

		/// <summary>
		/// Builds the unprefixed message bytes in a fresh MemoryStream; ToBytes and
		/// SerializeLengthDelimited both go through here.
		/// </summary>
		public static byte[] SerializeToBytes(GetAllianceCandidatesForPlayerResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				GetAllianceCandidatesForPlayerResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		/// <summary>
		/// Serializes to an array first because the varint length must come before the body; a
		/// 3-byte body is written as 3 followed by those 3 bytes, which DeserializeLengthDelimited
		/// reads back.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, GetAllianceCandidatesForPlayerResponse instance)
		{
			byte[] array = GetAllianceCandidatesForPlayerResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
