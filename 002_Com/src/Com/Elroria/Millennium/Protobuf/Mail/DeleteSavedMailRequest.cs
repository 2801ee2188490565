/*
 * Converts a list of strings, repeated field 1 with key byte 10, to and from the protobuf wire
 * format. Each string travels as its own length-prefixed UTF-8 entry, and reading appends one list
 * item per entry in stream order. The Deserialize overloads differ only in where they stop: at end
 * of stream, at a varint length prefix, or at a count the caller gives. The overloads that take no
 * instance create one and delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class DeleteSavedMailRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// A null list and an empty list both serialize to zero bytes. After any Deserialize call
		/// the list is non-null, though it may be empty.
		/// </summary>
		public List<string> MailId;

		#region Implementation of IProto

		/// <summary>
		/// Reads into this object, so strings from the buffer are appended after any already in
		/// MailId.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static DeleteSavedMailRequest Deserialize(Stream stream)
		{
			var instance = new DeleteSavedMailRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeleteSavedMailRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new DeleteSavedMailRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeleteSavedMailRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new DeleteSavedMailRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeleteSavedMailRequest Deserialize(byte[] buffer)
		{
			var instance = new DeleteSavedMailRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteSavedMailRequest Deserialize(byte[] buffer, DeleteSavedMailRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteSavedMailRequest Deserialize(Stream stream, DeleteSavedMailRequest instance)
		{
			// The list is created only when null, which is why reading into an instance that is
			// already filled appends instead of replacing.
			if (instance.MailId == null)
				instance.MailId = new List<string>();
			while (true)
			{
				int key = stream.ReadByte();
				// End of stream is the normal finish for this unbounded reader.
				if (key == -1)
					break;
				switch (key)
				{
				default:
					{
						// Other keys are decoded as full varints and their values are skipped by
						// wire type; field id 0 cannot occur in valid data and stops the read.
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				case 10:
					// ReadString consumes the length prefix and the UTF-8 bytes. Duplicate strings
					// are kept as separate entries.
					instance.MailId.Add(ProtocolParser.ReadString(stream));
					continue;
				}
			}
			return instance;
		}

		public static DeleteSavedMailRequest DeserializeLengthDelimited(Stream stream, DeleteSavedMailRequest instance)
		{
			if (instance.MailId == null)
				instance.MailId = new List<string>();
			// The end offset is the prefix value plus the position just after it; for example, a
			// prefix of 12 that leaves Position at 1 gives 13.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
				default:
					{
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				case 10:
					instance.MailId.Add(ProtocolParser.ReadString(stream));
					continue;
				}
			}
			return instance;
		}

		public static DeleteSavedMailRequest DeserializeLength(Stream stream, int length, DeleteSavedMailRequest instance)
		{
			if (instance.MailId == null)
				instance.MailId = new List<string>();
			// The caller's length takes the place of a prefix; with a length of 0 the loop ends at
			// once and only the list is initialised.
			long num = stream.Position + (long)length;
			while (true)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				if (key == -1)
					throw new EndOfStreamException();
				switch (key)
				{
				default:
					{
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				case 10:
					instance.MailId.Add(ProtocolParser.ReadString(stream));
					continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return DeleteSavedMailRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, DeleteSavedMailRequest instance)
		{
			var memStream = ProtocolParser.Stack.Pop();
			if (instance.MailId != null)
				foreach (string mailId in instance.MailId)
				{
					// Each entry gets its own key byte, so two strings yield 10, length, bytes,
					// 10, length, bytes.
					stream.WriteByte(10);
					// A null entry makes Encoding.UTF8.GetBytes throw ArgumentNullException, so
					// the list must hold no nulls when it is serialized.
					ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(mailId));
				}
			ProtocolParser.Stack.Push(memStream);
		}

		public static byte[] SerializeToBytes(DeleteSavedMailRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, DeleteSavedMailRequest instance)
		{
			// The prefix is the UTF-8 body length in bytes, not the number of entries or
			// characters.
			byte[] bytes = DeleteSavedMailRequest.SerializeToBytes(instance);
			uint length = (uint)bytes.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion
	}
}
