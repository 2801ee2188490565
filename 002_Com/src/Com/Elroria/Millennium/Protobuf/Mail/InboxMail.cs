/*
 * Reads and writes an inbox mail message in protocol buffer wire format, with an optional player
 * header as field 1 and an optional system header as field 2, each a length-delimited nested
 * message. Every Deserialize overload feeds key bytes to ReadKnownField and falls back to
 * SkipUnknownField. The unbounded form stops at end of stream; the length-bounded forms stop at a
 * computed limit in ReadUntil. Serialize writes each present header through a scratch buffer
 * borrowed from ProtocolParser.Stack.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[Serializable]
	public class InboxMail : IProtoBuf
	{
		public PlayerMailHeader PlayerMailHeader;

		public SystemMailHeader SystemMailHeader;

		public InboxMail()
		{
		}

		/// <summary>
		/// Deserializes into this instance rather than a new one, so headers already set are merged
		/// with any header fields in the buffer.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return InboxMail.Deserialize(buffer, this);
		}

		public static InboxMail Deserialize(Stream stream)
		{
			InboxMail instance = new InboxMail();
			InboxMail.Deserialize(stream, instance);
			return instance;
		}

		public static InboxMail DeserializeLengthDelimited(Stream stream)
		{
			InboxMail instance = new InboxMail();
			InboxMail.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static InboxMail DeserializeLength(Stream stream, int length)
		{
			InboxMail instance = new InboxMail();
			InboxMail.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static InboxMail Deserialize(byte[] buffer)
		{
			InboxMail instance = new InboxMail();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				InboxMail.Deserialize((Stream)memoryStream, instance);
			}
			return instance;
		}

		public static InboxMail Deserialize(byte[] buffer, InboxMail instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				InboxMail.Deserialize((Stream)memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads until the stream reports end of data, so the stream must hold exactly one message.
		/// </summary>
		public static InboxMail Deserialize(Stream stream, InboxMail instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				if (!InboxMail.ReadKnownField(keyByte, stream, instance))
				{
					InboxMail.SkipUnknownField(keyByte, stream);
				}
			}
			return instance;
		}

		public static InboxMail DeserializeLengthDelimited(Stream stream, InboxMail instance)
		{
			// The varint prefix is the body length, and adding the position after it gives the
			// absolute end. For example, a prefix of 5 read at offset 0 leaves the position at 1
			// and sets the limit to 6.
			long limit = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			limit += stream.Position;
			return InboxMail.ReadUntil(stream, limit, instance);
		}

		public static InboxMail DeserializeLength(Stream stream, int length, InboxMail instance)
		{
			long limit = stream.Position + (long)length;
			return InboxMail.ReadUntil(stream, limit, instance);
		}

		public byte[] ToBytes()
		{
			return InboxMail.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, InboxMail instance)
		{
			// The scratch stream is reset for each header, so the header's size is known before
			// its varint length is written ahead of its bytes.
			MemoryStream buffer = ProtocolParser.Stack.Pop();
			if (instance.PlayerMailHeader != null)
			{
				// Key byte 10 is (1 << 3) | 2, meaning field 1 with the length-delimited wire
				// type; 18 below is field 2 in the same way.
				stream.WriteByte(10);
				buffer.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Mail.PlayerMailHeader.Serialize(buffer, instance.PlayerMailHeader);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				buffer.WriteTo(stream);
			}
			if (instance.SystemMailHeader != null)
			{
				stream.WriteByte(18);
				buffer.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Mail.SystemMailHeader.Serialize(buffer, instance.SystemMailHeader);
				ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
				buffer.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(buffer);
		}

		public static byte[] SerializeToBytes(InboxMail instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				InboxMail.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, InboxMail instance)
		{
			byte[] bytes = InboxMail.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}

		private static InboxMail ReadUntil(Stream stream, long limit, InboxMail instance)
		{
			while (true)
			{
				// Landing exactly on the limit ends the message; being past it means a field
				// overran the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					// Here, unlike in the unbounded Deserialize, running out of data is an error
					// because the prefix promised more bytes.
					throw new EndOfStreamException();
				}
				if (!InboxMail.ReadKnownField(keyByte, stream, instance))
				{
					InboxMail.SkipUnknownField(keyByte, stream);
				}
			}
			return instance;
		}

		private static bool ReadKnownField(int keyByte, Stream stream, InboxMail instance)
		{
			// Only single-byte keys are matched; any other byte, including the first byte of a
			// multi-byte key, returns false.
			switch (keyByte)
			{
			case 10:
				// A repeated header field is merged into the existing object instead of replacing
				// it.
				if (instance.PlayerMailHeader == null)
				{
					instance.PlayerMailHeader = Com.Elroria.Millennium.Protobuf.Mail.PlayerMailHeader.DeserializeLengthDelimited(stream);
				}
				else
				{
					Com.Elroria.Millennium.Protobuf.Mail.PlayerMailHeader.DeserializeLengthDelimited(stream, instance.PlayerMailHeader);
				}
				return true;
			case 18:
				if (instance.SystemMailHeader == null)
				{
					instance.SystemMailHeader = Com.Elroria.Millennium.Protobuf.Mail.SystemMailHeader.DeserializeLengthDelimited(stream);
				}
				else
				{
					Com.Elroria.Millennium.Protobuf.Mail.SystemMailHeader.DeserializeLengthDelimited(stream, instance.SystemMailHeader);
				}
				return true;
			default:
				return false;
			}
		}

		private static void SkipUnknownField(int keyByte, Stream stream)
		{
			// ReadKey continues from the already-consumed first byte so multi-byte keys decode
			// correctly, and SkipKey then discards the value according to its wire type.
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0u)
			{
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			ProtocolParser.SkipKey(stream, key);
		}
	}
}
