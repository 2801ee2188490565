/*
 * Converts a message with one optional ErrorMessage field, protobuf field 1 with wire type 2, to
 * and from bytes. The public Deserialize overloads lead into three loops: one reads to the end of
 * the stream, one reads to a varint length prefix and one reads to a length the caller gives.
 * Unknown fields are skipped, and a repeated Error merges into the existing one. Serialize leaves
 * out a null Error and writes a non-null one with its length in front, sizing it first in a pooled
 * MemoryStream from ProtocolParser.Stack.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[Serializable]
	public class MercenaryBaseSingleCleanupCheatResponse : IProtoBuf
	{
		/// <summary>
		/// When null, nothing is written for this field, so a message with no error serializes to
		/// zero bytes.
		/// </summary>
		public ErrorMessage Error;

		#region IProtoBuf

		/// <summary>
		/// Parses into the current object, so an Error already set here gets the incoming fields
		/// merged into it rather than being replaced; returns this.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return MercenaryBaseSingleCleanupCheatResponse.Deserialize(buffer, this);
		}

		#endregion

		static public MercenaryBaseSingleCleanupCheatResponse Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseSingleCleanupCheatResponse();
			Deserialize(stream, instance);
			return instance;
		}

		static public MercenaryBaseSingleCleanupCheatResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseSingleCleanupCheatResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		static public MercenaryBaseSingleCleanupCheatResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseSingleCleanupCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		static public MercenaryBaseSingleCleanupCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseSingleCleanupCheatResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseSingleCleanupCheatResponse Deserialize(byte[] buffer, MercenaryBaseSingleCleanupCheatResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		
		/// <summary>
		/// Helper: Put a stream into a MercenaryBaseSingleCleanupCheatResponse, don't read length or limit data please
		/// </summary>
		public static MercenaryBaseSingleCleanupCheatResponse Deserialize(Stream stream, MercenaryBaseSingleCleanupCheatResponse instance)
		{
			while (true)
			{
				// End of stream ends the message in this overload only; the two bounded overloads
				// throw EndOfStreamException instead.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// The byte 10 is (field 1 << 3) | wire type 2, the only key this message knows.
				if (keyByte == 10)
				{
					// On the first occurrence a new ErrorMessage is read, and on later ones the
					// bytes are merged into the same object.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);

					continue;
				}

				// ReadKey needs the first key byte, which was already consumed, to finish decoding
				// a key that may span several bytes.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				// The unknown field's payload is passed over according to its wire type, leaving
				// the stream at the next key.
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		static public MercenaryBaseSingleCleanupCheatResponse DeserializeLengthDelimited(Stream stream, MercenaryBaseSingleCleanupCheatResponse instance)
		{
			// The length is read as a varint and turned into an absolute end position; a prefix of
			// 4 read at Position 10 means parsing stops at 14.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (keyByte == 10)
				{
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);

					continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			// A nested Error that extends past the declared end is reported here instead of being
			// accepted silently.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		static public MercenaryBaseSingleCleanupCheatResponse DeserializeLength(Stream stream, int length, MercenaryBaseSingleCleanupCheatResponse instance)
		{
			// Unlike DeserializeLengthDelimited, no prefix is read, so the caller must already
			// know the message length.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				if (keyByte == 10)
				{
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);

					continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, MercenaryBaseSingleCleanupCheatResponse instance)
		{
			// The pooled stream is returned to ProtocolParser.Stack at the end of this method so
			// later calls can reuse it.
			var msField = (MemoryStream)ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Resetting the length to 0 discards whatever an earlier serialization left in the
				// pooled stream.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// ErrorMessage is written to the scratch buffer first so its size is known before
				// the length varint is written and the buffer is copied out.
				uint bytesToSendField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, bytesToSendField);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(MercenaryBaseSingleCleanupCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, MercenaryBaseSingleCleanupCheatResponse instance)
		{
			// The complete encoding is built first so its byte count can be written as a varint
			// before the bytes.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}

}
