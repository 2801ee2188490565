/*
 * Converts a message with one optional nested ErrorMessage, field 1 with key byte 10, to and from
 * the protobuf wire format. The static Deserialize overloads differ only in where reading stops:
 * at end of stream, at a varint length prefix read first, or at a count the caller gives. The
 * overloads that take no instance create one and delegate. Serialize writes the field only when
 * Error is set. It buffers the nested message in a stream borrowed from ProtocolParser.Stack so
 * the message's length can be written ahead of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class DeleteMailResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Null means field 1 was absent; Serialize then writes nothing, so a response without an
		/// error encodes to zero bytes.
		/// </summary>
		public ErrorMessage Error;

		#region Implementation of IProto

		/// <summary>
		/// Fills this object in place instead of making a new one, so an Error it already holds is
		/// merged into, not replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static DeleteMailResponse Deserialize(Stream stream)
		{
			var instance = new DeleteMailResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static DeleteMailResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new DeleteMailResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DeleteMailResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new DeleteMailResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static DeleteMailResponse Deserialize(byte[] buffer)
		{
			var instance = new DeleteMailResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DeleteMailResponse Deserialize(byte[] buffer, DeleteMailResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads key bytes until ReadByte returns -1; end of stream is the normal finish here,
		/// unlike in the length-bounded readers below.
		/// </summary>
		public static DeleteMailResponse Deserialize(Stream stream, DeleteMailResponse instance)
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
						// Any other first byte is decoded as a full varint key, which may span
						// more bytes. Its value is then skipped by wire type, so unknown fields
						// are dropped.
						Key key2 = ProtocolParser.ReadKey((byte)key, stream);
						uint field = key2.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key2);
						continue;
					}
				// 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2.
				case 10:
					// A second occurrence of field 1 is merged into the ErrorMessage already read
					// rather than replacing it.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					continue;
				}
			}
			return instance;
		}

		public static DeleteMailResponse DeserializeLengthDelimited(Stream stream, DeleteMailResponse instance)
		{
			// The end offset is the prefix value plus the position just after the prefix; for
			// example, a prefix of 5 that leaves Position at 1 gives an end of 6.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (true)
			{
				// Landing exactly on the end offset is success; a field read that overran it
				// throws.
				if (stream.Position >= num)
				{
					if (stream.Position == num)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				int key = stream.ReadByte();
				// Running out of bytes before the declared end is an error in this reader.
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

		public static DeleteMailResponse DeserializeLength(Stream stream, int length, DeleteMailResponse instance)
		{
			// Same bound check as the length-delimited reader, but the caller supplies the byte
			// count and no prefix is read.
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
			return DeleteMailResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, DeleteMailResponse instance)
		{
			var memStream = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clears bytes left in the pooled stream from earlier use, so only this
				// ErrorMessage is measured and copied.
				memStream.SetLength(0L);
				ErrorMessage.Serialize(memStream, instance.Error);
				// The nested length has to precede its bytes, which is why the message is buffered
				// before anything is written.
				uint num = (uint)memStream.Length;
				ProtocolParser.WriteUInt32(stream, num);
				memStream.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(memStream);
		}

		public static byte[] SerializeToBytes(DeleteMailResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, DeleteMailResponse instance)
		{
			// Serializes to an array first so the body length is known. For example, a 3-byte
			// Error gives a body of 10, 3 and the 3 bytes, written after a prefix of 5.
			byte[] bytes = DeleteMailResponse.SerializeToBytes(instance);
			uint length = (uint)bytes.Length;
			ProtocolParser.WriteUInt32(stream, length);
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion
	}
}
