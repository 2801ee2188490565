/*
 * Converts a chest record, made of an id, a seconds count and a required reward, to and from
 * protocol buffer bytes. Every public entry point leads into one of three read loops or into
 * Serialize. The read loops stop at different points: at end of stream, at a varint length prefix,
 * or at a length the caller gives. Byte-array, length-prefixed and ToBytes writers all wrap
 * Serialize. The read loops match whole key bytes: 8 and 16 are varint fields 1 and 2, and 26 is
 * the length-delimited Reward. Reading fills an instance, so fields absent from the input keep
 * their earlier values.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{
	[global::System.Serializable]
	public class SpecialChest : IProtoBuf
	{
		public long Id;

		public long SecondsUntilCollect;

		public Com.Elroria.Millennium.Protobuf.Commons.Quantity Reward;

		/// <summary>
		/// Fills this instance instead of a new one, so values absent from buffer stay as they were
		/// and a non-null Reward is merged into.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return SpecialChest.Deserialize(buffer, this);
		}

		public static SpecialChest Deserialize(Stream stream)
		{
			SpecialChest instance = new SpecialChest();
			SpecialChest.Deserialize(stream, instance);
			return instance;
		}

		public static SpecialChest DeserializeLengthDelimited(Stream stream)
		{
			SpecialChest instance = new SpecialChest();
			SpecialChest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SpecialChest DeserializeLength(Stream stream, int length)
		{
			SpecialChest instance = new SpecialChest();
			SpecialChest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static SpecialChest Deserialize(byte[] buffer)
		{
			SpecialChest instance = new SpecialChest();
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChest.Deserialize(stream, instance);
			}
			return instance;
		}

		public static SpecialChest Deserialize(byte[] buffer, SpecialChest instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
			{
				SpecialChest.Deserialize(stream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads until ReadByte returns -1, so everything left in the stream is taken as this one
		/// message; it suits a standalone buffer, not a message followed by others.
		/// </summary>
		public static SpecialChest Deserialize(Stream stream, SpecialChest instance)
		{
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
				case 8:
					// The varint is read unsigned and cast back, so a value written from a
					// negative long (a ten-byte varint) returns as the same negative long.
					instance.Id = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.SecondsUntilCollect = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					// A second Reward entry in the input is merged into the first instead of
					// replacing it.
					if (instance.Reward == null)
					{
						instance.Reward = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Reward);
					}
					continue;
				}
				// Any other byte starts a key that ReadKey decodes in full, reading further bytes
				// when the high bit is set. SkipKey then discards the value by its wire type. A
				// field 1 sent with a non-varint wire type also lands here and is skipped.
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

		public static SpecialChest DeserializeLengthDelimited(Stream stream, SpecialChest instance)
		{
			// The varint prefix plus the position after it gives an absolute end; e.g. a prefix of
			// 12 leaving Position at 3 sets the end to 15. The stream must report Position.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 8:
					instance.Id = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.SecondsUntilCollect = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					if (instance.Reward == null)
					{
						instance.Reward = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Reward);
					}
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
			// Equality means the last field ended exactly at the limit; a value that ran past it
			// leaves Position beyond num and raises the exception.
			if (stream.Position == num)
			{
				return instance;
			}
			throw new ProtocolBufferException("Read past max limit");
		}

		public static SpecialChest DeserializeLength(Stream stream, int length, SpecialChest instance)
		{
			// Same loop as the length-delimited form, but the caller has already consumed any
			// prefix and passes the byte count.
			long num = stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
				case 8:
					instance.Id = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 16:
					instance.SecondsUntilCollect = (long)ProtocolParser.ReadUInt64(stream);
					continue;
				case 26:
					if (instance.Reward == null)
					{
						instance.Reward = Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream, instance.Reward);
					}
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
			return SpecialChest.SerializeToBytes(this);
		}

		/// <summary>
		/// Fields 1 and 2 are written on every call, even when zero, each as a key byte followed by
		/// a varint.
		/// </summary>
		public static void Serialize(Stream stream, SpecialChest instance)
		{
			MemoryStream stack = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SecondsUntilCollect);
			// The check runs after fields 1 and 2 were written, so on a null Reward the stream
			// already holds those bytes when the exception is raised.
			if (instance.Reward == null)
			{
				throw new ProtocolBufferException("Reward is required by the proto specification.");
			}
			stream.WriteByte(26);
			// Reward goes into the pooled scratch stream first because its length must precede its
			// bytes; clearing drops whatever an earlier use left there.
			stack.SetLength(0L);
			Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(stack, instance.Reward);
			uint len = (uint)stack.Length;
			ProtocolParser.WriteUInt32(stream, len);
			stack.WriteTo(stream);
			ProtocolParser.Stack.Push(stack);
		}

		public static byte[] SerializeToBytes(SpecialChest instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				SpecialChest.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		/// <summary>
		/// Serializes into a temporary array to learn the size, then writes that size as a varint
		/// and the bytes after it, the layout DeserializeLengthDelimited reads.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, SpecialChest instance)
		{
			byte[] array = SpecialChest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
