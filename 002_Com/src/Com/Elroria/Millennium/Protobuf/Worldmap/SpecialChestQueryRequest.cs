/*
 * Represents a message with no fields and converts it to and from protocol buffer bytes. Reading
 * consumes and discards every field it meets, decoding each key with ProtocolParser and skipping
 * the value by its wire type. It fails only on a field number of 0, a stream that ends inside a
 * bounded read, or a read that ends past its limit. Writing produces no bytes, so the
 * length-prefixed form is a lone zero length.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class SpecialChestQueryRequest : IProtoBuf
	{
		/// <summary>
		/// Returns this same instance after the buffer has been read and discarded; nothing on the
		/// instance changes.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return SpecialChestQueryRequest.Deserialize(buffer, this);
		}

		public static SpecialChestQueryRequest Deserialize(Stream stream)
		{
			SpecialChestQueryRequest instance = new SpecialChestQueryRequest();
			SpecialChestQueryRequest.Deserialize(stream, instance);
			return instance;
		}

		public static SpecialChestQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			SpecialChestQueryRequest instance = new SpecialChestQueryRequest();
			SpecialChestQueryRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SpecialChestQueryRequest DeserializeLength(Stream stream, int length)
		{
			SpecialChestQueryRequest instance = new SpecialChestQueryRequest();
			SpecialChestQueryRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SpecialChestQueryRequest Deserialize(byte[] buffer)
		{
			SpecialChestQueryRequest instance = new SpecialChestQueryRequest();
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChestQueryRequest.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChestQueryRequest Deserialize(byte[] buffer, SpecialChestQueryRequest instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChestQueryRequest.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChestQueryRequest Deserialize(Stream stream, SpecialChestQueryRequest instance)
		{
			// Runs until end of stream; every byte of input belongs to fields that are skipped.
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				// Every byte read here starts a key, since no field is handled; ReadKey reads the
				// rest of a multi-byte key.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static SpecialChestQueryRequest DeserializeLengthDelimited(Stream stream, SpecialChestQueryRequest instance)
		{
			// A prefix of 0 ends the loop at once; otherwise the skipped fields must end exactly
			// at the limit.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public static SpecialChestQueryRequest DeserializeLength(Stream stream, int length, SpecialChestQueryRequest instance)
		{
			// The caller gives the byte count; a length of 0 returns at once.
			long num = stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public byte[] ToBytes()
		{
			return SpecialChestQueryRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes nothing to stream; the scratch stream is only taken from the pool and pushed
		/// back.
		/// </summary>
		public static void Serialize(Stream stream, SpecialChestQueryRequest instance)
		{
			MemoryStream stack = ProtocolParser.Stack.Pop();
			ProtocolParser.Stack.Push(stack);
		}

		/// <summary>
		/// Returns an empty array for every instance.
		/// </summary>
		public static byte[] SerializeToBytes(SpecialChestQueryRequest instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SpecialChestQueryRequest.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Writes a single byte 0 as the length and no body, which DeserializeLengthDelimited reads
		/// back as an empty message.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SpecialChestQueryRequest instance)
		{
			byte[] array = SpecialChestQueryRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
