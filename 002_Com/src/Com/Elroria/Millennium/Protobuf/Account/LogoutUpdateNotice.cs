/*
 * Encodes and decodes a notice that carries at most one ErrorMessage, in protobuf field 1, through
 * ProtocolParser. The byte-array and stream overloads all lead into one of three parsing loops,
 * which stop at end of stream, at a varint length prefix, or at a length the caller supplies. Each
 * loop skips fields it does not recognise. Serialize writes the key, then the nested length, then
 * the nested bytes, using a MemoryStream borrowed from ProtocolParser.Stack and returned
 * afterwards.
 */
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Account
{
	[global::System.Serializable]
	public class LogoutUpdateNotice : IProtoBuf
	{
		/// <summary>
		/// Protobuf field 1. It is left out of the output when null, and in that case
		/// SerializeToBytes returns an empty array.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Decodes into the current object, so any Error already present is merged into rather than
		/// replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static LogoutUpdateNotice Deserialize(System.IO.Stream stream)
		{
			var instance = new LogoutUpdateNotice();
			Deserialize(stream, instance);
			return instance;
		}

		public static LogoutUpdateNotice DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new LogoutUpdateNotice();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LogoutUpdateNotice DeserializeLength(System.IO.Stream stream, int length)
		{
			var instance = new LogoutUpdateNotice();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LogoutUpdateNotice Deserialize(byte[] buffer)
		{
			var instance = new LogoutUpdateNotice();
			using (var ms = new System.IO.MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static LogoutUpdateNotice Deserialize(byte[] buffer, LogoutUpdateNotice instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Consumes everything up to the end of the stream, so this overload suits a buffer that
		/// holds exactly one notice.
		/// </summary>
		public static LogoutUpdateNotice Deserialize(System.IO.Stream stream, LogoutUpdateNotice instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				// The value 10 encodes field number 1 with wire type 2 (length-delimited), since
				// (1 << 3) | 2 = 10. Every other key is treated as unknown.
				if (keyByte != 10) 
				{
					// The full key can be longer than one byte, and ReadKey reads the rest. A
					// field number of 0 does not exist in protobuf and shows that parsing has lost
					// its place.
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field; 
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
					// Unknown fields are stepped over according to their wire type, so fields
					// added later by the sender do not break this reader.
					ProtocolParser.SkipKey(stream, key);
							continue;
				}
				// A second occurrence of field 1 merges into the existing Error, following
				// protobuf's rule for embedded messages.
				if (instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
		 	}
			return instance;
		}

		public static LogoutUpdateNotice DeserializeLengthDelimited(System.IO.Stream stream, LogoutUpdateNotice instance)
		{
			// The prefix plus the current Position gives the end offset. For example, a prefix of
			// 4 read at offset 10 leaves Position at 11, so the end is 15.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			while (stream.Position < length)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				if (keyByte != 10) 
				{
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field; 
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
					ProtocolParser.SkipKey(stream, key);
							continue;
				}
				if (instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
		 	}

		 	// If a field's payload crossed the prefixed end, Position overshoots and the message
		 	// is rejected.
		 	if (stream.Position != length)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public static LogoutUpdateNotice DeserializeLength(System.IO.Stream stream, int length, LogoutUpdateNotice instance)
		{
			// The bound comes from the caller's length, and no prefix is read.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				if (keyByte != 10) 
				{
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					uint field = key.Field; 
					if (field == 0)
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
					ProtocolParser.SkipKey(stream, key);
							continue;
				}
				if (instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
		 	}

		 	if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}

		public byte[] ToBytes() { return SerializeToBytes(this); }

		public static void Serialize(System.IO.Stream stream, LogoutUpdateNotice instance)
		{
			// The nested message is written into a pooled scratch stream first, so its length
			// varint can come before it. The scratch stream is returned at the end.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
			  stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// For example, a 2-byte Error gives the output 0A 02 followed by the 2 bytes.
				uint length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(LogoutUpdateNotice instance)
		{
			using (var ms = new MemoryStream())
			{
			Serialize(ms, instance);
			return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, LogoutUpdateNotice instance)
		{
			// The message is serialized to an array first so its size is known before the prefix
			// is written.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
   		stream.Write(buffer, 0, buffer.Length);
		}
	
	}

}
