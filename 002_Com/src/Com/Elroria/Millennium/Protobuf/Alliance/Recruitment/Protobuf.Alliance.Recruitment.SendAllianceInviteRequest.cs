/*
 * Encodes and decodes a protocol buffer message whose only field, number 1, is a repeated list of
 * invitation sub-messages. The three decode loops stop at end of stream, after a varint length
 * prefix, or after a length the caller gives. Each loop appends one element per tag byte 10 and
 * skips any other field. Encoding writes one length-prefixed entry per list element, staging each
 * in a pooled scratch stream so its length is known before its bytes.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment
{
	[Serializable]
	public class SendAllianceInviteRequest : IProtoBuf
	{
		/// <summary>
		/// Decoding appends without clearing, so an instance that already holds entries keeps them;
		/// a null list and an empty list both encode to zero bytes.
		/// </summary>
		public List<AllianceInvitation> InvitationParameters;

		/// <summary>
		/// Merges the buffer into this object, appending to any existing list.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return SendAllianceInviteRequest.Deserialize(buffer, this);
		}

		public static SendAllianceInviteRequest Deserialize(Stream stream)
		{
			SendAllianceInviteRequest instance = new SendAllianceInviteRequest();
			SendAllianceInviteRequest.Deserialize(stream, instance);
			return instance;
		}

		public static SendAllianceInviteRequest DeserializeLengthDelimited(Stream stream)
		{
			SendAllianceInviteRequest instance = new SendAllianceInviteRequest();
			SendAllianceInviteRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SendAllianceInviteRequest DeserializeLength(Stream stream, int length)
		{
			SendAllianceInviteRequest instance = new SendAllianceInviteRequest();
			SendAllianceInviteRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SendAllianceInviteRequest Deserialize(byte[] buffer)
		{
			SendAllianceInviteRequest instance = new SendAllianceInviteRequest();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				SendAllianceInviteRequest.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		public static SendAllianceInviteRequest Deserialize(byte[] buffer, SendAllianceInviteRequest instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				SendAllianceInviteRequest.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads until the stream returns -1, so the message must occupy the rest of the stream.
		/// </summary>
		public static SendAllianceInviteRequest Deserialize(Stream stream, SendAllianceInviteRequest instance)
		{
			// Created up front so the list is never null after decoding, even for empty input.
			if (instance.InvitationParameters == null)
			{
				instance.InvitationParameters = new List<AllianceInvitation>();
			}
			int num;
			while ((num = stream.ReadByte()) != -1)
			{
				// Only tag byte 10, (1 << 3) | 2 meaning field 1 length-delimited, is known. Every
				// other key is decoded and its value skipped, except field number 0, which is
				// rejected as corrupt.
				if (num != 10)
				{
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.InvitationParameters.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
				}
			}
			return instance;
		}

		public static SendAllianceInviteRequest DeserializeLengthDelimited(Stream stream, SendAllianceInviteRequest instance)
		{
			if (instance.InvitationParameters == null)
			{
				instance.InvitationParameters = new List<AllianceInvitation>();
			}
			// The limit is the varint prefix plus the position after reading it. For example, a
			// prefix of 20 whose reading ends at position 3 stops reading at 23.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			int num2;
			while (stream.Position < num)
			{
				// End of data before the limit means the prefix claimed more bytes than the stream
				// holds.
				if ((num2 = stream.ReadByte()) == -1)
				{
					throw new EndOfStreamException();
				}
				if (num2 != 10)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.InvitationParameters.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
				}
			}
			// Rejects input where an element or skipped value crossed the limit.
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public static SendAllianceInviteRequest DeserializeLength(Stream stream, int length, SendAllianceInviteRequest instance)
		{
			if (instance.InvitationParameters == null)
			{
				instance.InvitationParameters = new List<AllianceInvitation>();
			}
			// The limit comes from the caller's length instead of a prefix; the checks are
			// otherwise the same.
			long num = stream.Position + (long)length;
			int num2;
			while (stream.Position < num)
			{
				if ((num2 = stream.ReadByte()) == -1)
				{
					throw new EndOfStreamException();
				}
				if (num2 != 10)
				{
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field == 0u)
					{
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.InvitationParameters.Add(AllianceInvitation.DeserializeLengthDelimited(stream));
				}
			}
			if (stream.Position != num)
			{
				throw new ProtocolBufferException("Read past max limit");
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SendAllianceInviteRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, SendAllianceInviteRequest instance)
		{
			// Pooled scratch stream, pushed back after the loop; each element is encoded into it
			// so its length can be written ahead of its bytes.
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			if (instance.InvitationParameters != null)
			{
				foreach (AllianceInvitation current in instance.InvitationParameters)
				{
					stream.WriteByte(10);
					// Reset for each element so bytes from the previous invitation are not copied
					// again.
					memoryStream.SetLength(0L);
					AllianceInvitation.Serialize(memoryStream, current);
					uint num = (uint)memoryStream.Length;
					ProtocolParser.WriteUInt32(stream, num);
					memoryStream.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(memoryStream);
		}

		/// <summary>
		/// Encodes into a fresh stream and returns its bytes without any length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(SendAllianceInviteRequest instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SendAllianceInviteRequest.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		public static void SerializeLengthDelimited(Stream stream, SendAllianceInviteRequest instance)
		{
			// Encodes to an array first to get the length for the varint prefix that
			// DeserializeLengthDelimited reads.
			byte[] array = SendAllianceInviteRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
