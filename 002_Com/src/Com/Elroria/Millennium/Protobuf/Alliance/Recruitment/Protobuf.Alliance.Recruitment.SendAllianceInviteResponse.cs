/*
 * Encodes and decodes a protocol buffer message holding an optional error (field 1) and a repeated
 * list of invited player candidates (field 2), both length-delimited sub-messages. Decoding goes
 * through one of three loops, which stop at end of stream, after a varint length prefix, or after
 * a length the caller gives. Each loop merges a repeated error into the existing object, appends
 * candidates and skips unknown fields, rejecting field number 0. Encoding writes the error first
 * and then one entry per candidate, each staged in a pooled scratch stream so its length prefix
 * can precede it.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	[Serializable]
	public class SendAllianceInviteResponse : IProtoBuf
	{
		/// <summary>
		/// Stays null when the input has no field 1; omitted from the output when null.
		/// </summary>
		public ErrorMessage Error;

		/// <summary>
		/// Appended to on decode and never cleared, so entries already present survive decoding
		/// into the same instance.
		/// </summary>
		public List<AlliancePlayerCandidate> PlayersInvited;

		/// <summary>
		/// Decodes into this object, merging with whatever it already holds.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return SendAllianceInviteResponse.Deserialize(buffer, this);
		}

		public static SendAllianceInviteResponse Deserialize(Stream stream)
		{
			SendAllianceInviteResponse instance = new SendAllianceInviteResponse();
			SendAllianceInviteResponse.Deserialize(stream, instance);
			return instance;
		}

		public static SendAllianceInviteResponse DeserializeLengthDelimited(Stream stream)
		{
			SendAllianceInviteResponse instance = new SendAllianceInviteResponse();
			SendAllianceInviteResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendAllianceInviteResponse DeserializeLength(Stream stream, int length)
		{
			SendAllianceInviteResponse instance = new SendAllianceInviteResponse();
			SendAllianceInviteResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendAllianceInviteResponse Deserialize(byte[] buffer)
		{
			SendAllianceInviteResponse instance = new SendAllianceInviteResponse();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				SendAllianceInviteResponse.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		public static SendAllianceInviteResponse Deserialize(byte[] buffer, SendAllianceInviteResponse instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				SendAllianceInviteResponse.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Consumes the stream to its end; the length-bound variants below are needed when other
		/// data follows the message.
		/// </summary>
		public static SendAllianceInviteResponse Deserialize(Stream stream, SendAllianceInviteResponse instance)
		{
			if (instance.PlayersInvited == null)
			{
				instance.PlayersInvited = new List<AlliancePlayerCandidate>();
			}
			int num;
			while ((num = stream.ReadByte()) != -1)
			{
				switch (num)
				{
				// Tag 10 = (1 << 3) | 2: field 1, length-delimited. A second occurrence is merged
				// into the first error object.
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
				// Tag 18 = (2 << 3) | 2: field 2; one candidate per occurrence.
				case 18:
					instance.PlayersInvited.Add(AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
					continue;
				}
				// Unrecognized tags are decoded as full keys so SkipKey can step over the value by
				// its wire type.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				// Field number 0 cannot occur in valid input, so the stream is treated as corrupt.
				if (field == 0u)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static SendAllianceInviteResponse DeserializeLengthDelimited(Stream stream, SendAllianceInviteResponse instance)
		{
			if (instance.PlayersInvited == null)
			{
				instance.PlayersInvited = new List<AlliancePlayerCandidate>();
			}
			// The limit is the prefix value plus the position after the prefix, so the stream must
			// report Position.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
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
					instance.PlayersInvited.Add(AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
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
			// A position beyond the limit means a nested read crossed the message boundary.
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public static SendAllianceInviteResponse DeserializeLength(Stream stream, int length, SendAllianceInviteResponse instance)
		{
			if (instance.PlayersInvited == null)
			{
				instance.PlayersInvited = new List<AlliancePlayerCandidate>();
			}
			// The caller supplies the length; the bounds checks match the prefixed variant.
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
					instance.PlayersInvited.Add(AlliancePlayerCandidate.DeserializeLengthDelimited(stream));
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
			return SendAllianceInviteResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SendAllianceInviteResponse instance)
		{
			// Scratch stream from the shared pool, pushed back at the end so later Serialize calls
			// can reuse it.
			MemoryStream ms = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Emptied before use so only this sub-message's bytes are measured and copied.
				ms.SetLength(0L);
				ErrorMessage.Serialize(ms, instance.Error);
				uint num = (uint)ms.Length;
				ProtocolParser.WriteUInt32(stream, num);
				ms.WriteTo(stream);
			}
			// A null or empty list writes nothing.
			if (instance.PlayersInvited != null)
			{
				foreach (AlliancePlayerCandidate current in instance.PlayersInvited)
				{
					stream.WriteByte(18);
					ms.SetLength(0L);
					AlliancePlayerCandidate.Serialize(ms, current);
					uint num = (uint)ms.Length;
					ProtocolParser.WriteUInt32(stream, num);
					ms.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(ms);
		}

		/// <summary>
		/// Fresh stream per call; the result carries no length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(SendAllianceInviteResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SendAllianceInviteResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		public static void SerializeLengthDelimited(Stream stream, SendAllianceInviteResponse instance)
		{
			// Encoded first so the varint length written next matches the bytes that follow.
			byte[] array = SendAllianceInviteResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
