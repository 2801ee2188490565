/*
 * Reads and writes a protocol buffer message whose only field is an optional ErrorMessage, carried
 * as field 1 with the length-delimited wire type. Every deserialize overload creates or reuses an
 * instance and then runs one of three parsing loops. The loops differ only in where they stop: at
 * the end of the stream, at a length read from a varint prefix, or at a length the caller
 * supplies. Serialize writes the nested error into a scratch MemoryStream borrowed from
 * ProtocolParser.Stack, so its byte length can be written ahead of it.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[Serializable]
	public class MercenaryBaseDestroyCheatResponse : IProtoBuf
	{
		/// <summary>
		/// Null means the field is absent, and Serialize then writes nothing, so an instance with
		/// no error encodes to an empty array and decoding an empty buffer leaves this null.
		/// </summary>
		public ErrorMessage Error;

		#region IProtoBuf

		/// <summary>
		/// Fills this existing object rather than a new one, so fields not present in buffer keep
		/// their current values; the same object is returned.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return MercenaryBaseDestroyCheatResponse.Deserialize(buffer, this);
		}

		#endregion

		static public MercenaryBaseDestroyCheatResponse Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseDestroyCheatResponse();
			Deserialize(stream, instance);
			return instance;
		}

		static public MercenaryBaseDestroyCheatResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseDestroyCheatResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		static public MercenaryBaseDestroyCheatResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseDestroyCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		static public MercenaryBaseDestroyCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseDestroyCheatResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseDestroyCheatResponse Deserialize(byte[] buffer, MercenaryBaseDestroyCheatResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		
		/// <summary>
		/// Helper: Put a stream into a MercenaryBaseDestroyCheatResponse, don't read length or limit data please
		/// </summary>
		public static MercenaryBaseDestroyCheatResponse Deserialize(Stream stream, MercenaryBaseDestroyCheatResponse instance)
		{
			while (true)
			{
				// In this unbounded form, reaching the end of the stream is the normal way out,
				// while the bounded forms below treat it as an error.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// 10 is the single key byte for field 1 with wire type 2, since (1 << 3) | 2 = 10,
				// which marks the length-prefixed Error.
				if (keyByte == 10)
				{
					// A second Error key merges into the object already held instead of replacing
					// it.
					if (instance.Error == null)
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					else
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);

					continue;
				}

				// Any other key is decoded in full, with the already consumed first byte passed
				// in, and its payload is skipped so unknown fields do not stop parsing.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		static public MercenaryBaseDestroyCheatResponse DeserializeLengthDelimited(Stream stream, MercenaryBaseDestroyCheatResponse instance)
		{
			// The varint prefix gives the body length, and adding the current position makes it an
			// absolute end offset; for example, a prefix of 7 read when Position is 3 gives a
			// limit of 10.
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
			// A field whose payload runs across the limit leaves Position past it, and that case
			// is rejected here.
			if (stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		
		static public MercenaryBaseDestroyCheatResponse DeserializeLength(Stream stream, int length, MercenaryBaseDestroyCheatResponse instance)
		{
			// Same loop as the prefixed form, but the body length comes from the caller instead of
			// from the stream.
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
		
		public static void Serialize(Stream stream, MercenaryBaseDestroyCheatResponse instance)
		{
			// The scratch stream is shared through a stack and pushed back at the end, so each pop
			// has to be matched by a push.
			var msField = (MemoryStream)ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clears any bytes left by the previous user of the scratch stream before the
				// nested message is written into it.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// The nested message's size must be known before its bytes are written, so the
				// length varint is written first and the buffered body is copied after it.
				uint bytesToSendField = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, bytesToSendField);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(MercenaryBaseDestroyCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, MercenaryBaseDestroyCheatResponse instance)
		{
			// The body is built in full first because its length prefix has to come before it on
			// the stream.
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}

	}

}
