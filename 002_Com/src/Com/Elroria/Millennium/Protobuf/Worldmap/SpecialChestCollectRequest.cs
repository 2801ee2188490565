/*
 * Carries a list of chest ids as repeated varint field 1 and converts it to and from protocol
 * buffer bytes. Reading appends each id found, in order, to SpecialChestId. The list is created
 * when null but never cleared, so deserializing into a used instance adds to its old ids. Writing
 * emits one key byte 8 and one varint per id, and nothing for a null or empty list. The three read
 * loops differ only in where they stop: end of stream, a varint length prefix, or a length the
 * caller gives.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class SpecialChestCollectRequest : IProtoBuf
	{
		/// <summary>
		/// Null until a read creates it or a caller sets it; Serialize treats null the same as
		/// empty.
		/// </summary>
		public List<long> SpecialChestId;

		public IProtoBuf ToObject(byte[] buffer)
		{
			// Reads into this instance, so ids from buffer are appended after any already held.
			return SpecialChestCollectRequest.Deserialize(buffer, this);
		}

		public static SpecialChestCollectRequest Deserialize(Stream stream)
		{
			SpecialChestCollectRequest instance = new SpecialChestCollectRequest();
			SpecialChestCollectRequest.Deserialize(stream, instance);
			return instance;
		}

		public static SpecialChestCollectRequest DeserializeLengthDelimited(Stream stream)
		{
			SpecialChestCollectRequest instance = new SpecialChestCollectRequest();
			SpecialChestCollectRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SpecialChestCollectRequest DeserializeLength(Stream stream, int length)
		{
			SpecialChestCollectRequest instance = new SpecialChestCollectRequest();
			SpecialChestCollectRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SpecialChestCollectRequest Deserialize(byte[] buffer)
		{
			SpecialChestCollectRequest instance = new SpecialChestCollectRequest();
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChestCollectRequest.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChestCollectRequest Deserialize(byte[] buffer, SpecialChestCollectRequest instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChestCollectRequest.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChestCollectRequest Deserialize(Stream stream, SpecialChestCollectRequest instance)
		{
			// Created before looping so input with no ids still leaves an empty list rather than
			// null.
			if (instance.SpecialChestId == null)
			{
				instance.SpecialChestId = new List<long>();
			}
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				// Only the unpacked form, key byte 8, is read here; a packed field 1 (key byte 10)
				// is taken as unknown and skipped below.
				if (num == 8)
				{
					// Duplicate ids are kept; each occurrence adds its own element.
					instance.SpecialChestId.Add((long)ProtocolParser.ReadUInt64(stream));
					continue;
				}
				// Any other key is decoded in full and its value skipped by wire type; a decoded
				// field number 0 aborts the read.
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

		public static SpecialChestCollectRequest DeserializeLengthDelimited(Stream stream, SpecialChestCollectRequest instance)
		{
			if (instance.SpecialChestId == null)
			{
				instance.SpecialChestId = new List<long>();
			}
			// End offset is the prefix plus the position after it; a prefix of 0 makes the loop
			// run zero times and returns the instance with just an empty list.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				if (num2 == 8)
				{
					instance.SpecialChestId.Add((long)ProtocolParser.ReadUInt64(stream));
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			// A varint that crosses the limit leaves Position past num, so the method raises
			// instead of returning.
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public static SpecialChestCollectRequest DeserializeLength(Stream stream, int length, SpecialChestCollectRequest instance)
		{
			if (instance.SpecialChestId == null)
			{
				instance.SpecialChestId = new List<long>();
			}
			// The caller gives the byte count and must already have read any prefix.
			long num = stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				if (num2 == 8)
				{
					instance.SpecialChestId.Add((long)ProtocolParser.ReadUInt64(stream));
					continue;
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
			return SpecialChestCollectRequest.SerializeToBytes(this);
		}

		/// <summary>
		/// Example: ids [5, 300] are written as 08 05 08 AC 02, since 300 needs two varint bytes.
		/// </summary>
		public static void Serialize(Stream stream, SpecialChestCollectRequest instance)
		{
			MemoryStream stack = ProtocolParser.Stack.Pop();
			if (instance.SpecialChestId != null)
			{
				foreach (long current in instance.SpecialChestId)
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt64(stream, (ulong)current);
				}
			}
			ProtocolParser.Stack.Push(stack);
		}

		/// <summary>
		/// Returns an empty array for a null or empty list.
		/// </summary>
		public static byte[] SerializeToBytes(SpecialChestCollectRequest instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SpecialChestCollectRequest.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// For a null or empty list this writes only a single length byte 0.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SpecialChestCollectRequest instance)
		{
			byte[] array = SpecialChestCollectRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
