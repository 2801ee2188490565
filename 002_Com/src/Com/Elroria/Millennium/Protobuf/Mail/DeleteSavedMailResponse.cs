/*
 * Reads and writes a reply whose only content is an optional ErrorMessage, stored as field 1 with
 * key byte 10, in protobuf wire format. Every reader loops over key bytes, merges field 1 into
 * Error and skips any other field. The readers differ only in their stop rule: end of stream, a
 * varint prefix giving the body length, or a length passed in. Writing buffers the nested message
 * in a pooled stream taken from ProtocolParser.Stack and returned after use, because its length
 * must be written before its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class DeleteSavedMailResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Stays null unless the input contains field 1; when it is null, Serialize emits an empty
		/// body.
		/// </summary>
		public ErrorMessage Error;

		#region Implementation of IProto

		/// <summary>
		/// Reuses this instance as the target, so repeated calls merge successive buffers into the
		/// same Error.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static DeleteSavedMailResponse Deserialize(Stream stream)
		{
			var instance = new DeleteSavedMailResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeleteSavedMailResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new DeleteSavedMailResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeleteSavedMailResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new DeleteSavedMailResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeleteSavedMailResponse Deserialize(byte[] buffer)
		{
			var instance = new DeleteSavedMailResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteSavedMailResponse Deserialize(byte[] buffer, DeleteSavedMailResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Has no length limit: the loop runs until ReadByte reports end of stream with -1.
		/// </summary>
		public static DeleteSavedMailResponse Deserialize(Stream stream, DeleteSavedMailResponse instance)
		{
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				switch (key)
				{
				default:
					{
						// An unmatched byte is taken as the start of a varint key, so keys longer
						// than one byte are still decoded. SkipKey then moves past the value
						// according to its wire type.
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				// Key byte 10 means field 1, length-delimited, so the nested reader first reads
				// its own length prefix.
				case 10:
					// When Error already exists, later data for field 1 is merged into it and
					// earlier values are kept unless overwritten.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
			}
			return instance;
		}

		public static DeleteSavedMailResponse DeserializeLengthDelimited(Stream stream, DeleteSavedMailResponse instance)
		{
			// The end offset is the body length plus the position after the prefix; for example, a
			// prefix of 4 read from position 0, which leaves Position at 1, gives 5.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				// An exact match with the end offset ends the read; a position beyond it means a
				// field ran past the body and throws.
				if (stream.Position >= num)
				{
					if (stream.Position == num)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				// -1 here means the stream ended inside the declared body, which is an error.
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
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
			}
			return instance;
		}

		public static DeleteSavedMailResponse DeserializeLength(Stream stream, int length, DeleteSavedMailResponse instance)
		{
			// Works like the prefixed reader with the end offset computed from the caller's
			// length; for example, Position 10 with length 7 gives 17.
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
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return DeleteSavedMailResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, DeleteSavedMailResponse instance)
		{
			var memStream = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Resets the borrowed stream so nothing from its earlier use ends up in this
				// message.
				memStream.SetLength(0L);
				ErrorMessage.Serialize(memStream, instance.Error);
				uint num = (uint)memStream.Length;
				// Writes the nested size as a varint between the key byte and the nested bytes.
				ProtocolParser.WriteUInt32(stream, num);
				memStream.WriteTo(stream);
			}
			// The borrowed stream goes back to the pool so later Serialize calls can reuse it.
			ProtocolParser.Stack.Push(memStream);
		}

		public static byte[] SerializeToBytes(DeleteSavedMailResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, DeleteSavedMailResponse instance)
		{
			// Builds the body first to learn its size. With Error null the body is empty, so only
			// a single 0 length byte is written.
			byte[] bytes = DeleteSavedMailResponse.SerializeToBytes(instance);
			uint length = (uint)bytes.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion
	}
}
