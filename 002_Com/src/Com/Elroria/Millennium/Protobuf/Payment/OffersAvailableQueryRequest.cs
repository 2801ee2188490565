/*
 * Handles a protocol buffer message that declares no fields. Every deserializer reads keys only to
 * skip them, so any field in the input is discarded and the instance comes back unchanged. The
 * bounded variants still enforce the byte limit and fail on an early end of stream. Serialization
 * produces zero bytes, so the length-delimited form is the single byte of a zero length prefix.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Payment
{
	[Serializable]
	public class OffersAvailableQueryRequest : IProtoBuf
	{

		/// <summary>
		/// Returns this instance; the buffer is parsed only to check and skip its fields.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return OffersAvailableQueryRequest.Deserialize(buffer, this);
		}

		public static OffersAvailableQueryRequest Deserialize(Stream stream)
		{
			var instance = new OffersAvailableQueryRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static OffersAvailableQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new OffersAvailableQueryRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static OffersAvailableQueryRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new OffersAvailableQueryRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static OffersAvailableQueryRequest Deserialize(byte[] buffer)
		{
			var instance = new OffersAvailableQueryRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static OffersAvailableQueryRequest Deserialize(byte[] buffer, OffersAvailableQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Each key is decoded and its value skipped until end of stream, with field 0 rejected as
		/// corruption.
		/// </summary>
		public static OffersAvailableQueryRequest Deserialize(Stream stream, OffersAvailableQueryRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					break;
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static OffersAvailableQueryRequest DeserializeLengthDelimited(Stream stream, OffersAvailableQueryRequest instance)
		{
			// Turns the length prefix into an end offset; a prefix of 0 makes the loop exit at
			// once.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Ending past the limit means a skipped field overran the declared length.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static OffersAvailableQueryRequest DeserializeLength(Stream stream, int length, OffersAvailableQueryRequest instance)
		{
			// The caller gives the length, so no prefix is read.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if(keyByte == -1)
					throw new System.IO.EndOfStreamException();
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		/// <summary>
		/// Writes nothing; the scratch stream is taken from the pool and returned unused.
		/// </summary>
		public static void Serialize(Stream stream, OffersAvailableQueryRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// Always yields an empty array because Serialize writes no bytes.
		/// </summary>
		public static byte[] SerializeToBytes(OffersAvailableQueryRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Writes the varint 0 as the only byte, which DeserializeLengthDelimited reads back as an
		/// empty message.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, OffersAvailableQueryRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	} // End Of Class
} // End Of Namespace
