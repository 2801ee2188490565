/*
 * Encodes and decodes a three-field protocol buffer message holding a name string, a numeric id
 * and a flag. Every Deserialize overload ends in one of two loops. Deserialize(Stream, instance)
 * reads to the end of the stream, while ReadUntil stops at a byte limit computed from an explicit
 * length or a varint length prefix. Both loops hand each key byte to ReadField first, and only
 * when ReadField does not recognize it do they decode a full key and skip that field. Serialize
 * writes fields 1, 2 and 3 in that order, and the byte-array and length-delimited writers wrap it.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Hero
{
	[global::System.Serializable]
	public class HeroNameCustomizationRequest : IProtoBuf
	{
		/// <summary>
		/// Field 1, tag byte 10, which is field number 1 shifted left by 3 plus wire type 2
		/// (length-delimited). It must be set before serializing, because Serialize throws when it
		/// is null.
		/// </summary>
		public string Name;
		/// <summary>
		/// Field 2, tag 16, a varint that is always written, zero included.
		/// </summary>
		public int ConsumableWodId;
		/// <summary>
		/// Field 3, tag 24, a varint bool that is always written.
		/// </summary>
		public bool PurchaseAndUse;

		/// <summary>
		/// Decodes into this instance rather than a new one, so any field absent from the buffer
		/// keeps its current value.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HeroNameCustomizationRequest.Deserialize(buffer, this);
		}

		public static HeroNameCustomizationRequest Deserialize(Stream stream)
		{
			HeroNameCustomizationRequest HeroNameCustomizationRequest = new HeroNameCustomizationRequest();
			HeroNameCustomizationRequest.Deserialize(stream, HeroNameCustomizationRequest);
			return HeroNameCustomizationRequest;
		}

		public static HeroNameCustomizationRequest DeserializeLengthDelimited(Stream stream)
		{
			HeroNameCustomizationRequest HeroNameCustomizationRequest = new HeroNameCustomizationRequest();
			HeroNameCustomizationRequest.DeserializeLengthDelimited(stream, HeroNameCustomizationRequest);
			return HeroNameCustomizationRequest;
		}

		public static HeroNameCustomizationRequest DeserializeLength(Stream stream, int length)
		{
			HeroNameCustomizationRequest HeroNameCustomizationRequest = new HeroNameCustomizationRequest();
			HeroNameCustomizationRequest.DeserializeLength(stream, length, HeroNameCustomizationRequest);
			return HeroNameCustomizationRequest;
		}

		public static HeroNameCustomizationRequest Deserialize(byte[] buffer)
		{
			HeroNameCustomizationRequest HeroNameCustomizationRequest = new HeroNameCustomizationRequest();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroNameCustomizationRequest.Deserialize(memoryStream, HeroNameCustomizationRequest);
			}
			return HeroNameCustomizationRequest;
		}

		public static HeroNameCustomizationRequest Deserialize(byte[] buffer, HeroNameCustomizationRequest instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroNameCustomizationRequest.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte returns -1, so an empty stream returns the instance unchanged.
		/// Because nothing bounds the read, the stream must hold only this message.
		/// </summary>
		public static HeroNameCustomizationRequest Deserialize(Stream stream, HeroNameCustomizationRequest instance)
		{
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				if (HeroNameCustomizationRequest.ReadField(stream, num, instance))
				{
					continue;
				}
				// The first byte was not a known tag, so it is treated as the start of a varint
				// key that may span more bytes. The key is decoded here and its value skipped by
				// wire type; field number 0 is never valid in protobuf.
				global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0U)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static HeroNameCustomizationRequest DeserializeLengthDelimited(Stream stream, HeroNameCustomizationRequest instance)
		{
			// The length prefix is a varint, and the limit is the position just after it plus the
			// length. For example, prefix 5 read from position 0 leaves Position at 1 and gives a
			// limit of 6. The stream must support Position.
			long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			return HeroNameCustomizationRequest.ReadUntil(stream, length, instance);
		}

		public static HeroNameCustomizationRequest DeserializeLength(Stream stream, int length, HeroNameCustomizationRequest instance)
		{
			long num = stream.Position + (long)length;
			return HeroNameCustomizationRequest.ReadUntil(stream, num, instance);
		}

		private static HeroNameCustomizationRequest ReadUntil(Stream stream, long limit, HeroNameCustomizationRequest instance)
		{
			for (;;)
			{
				// Reaching the limit exactly ends the message; being past it means a field ran
				// over the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int num = stream.ReadByte();
				// Reaching end of stream before the limit means the data is shorter than its
				// declared length.
				if (num == -1)
				{
					throw new EndOfStreamException();
				}
				if (HeroNameCustomizationRequest.ReadField(stream, num, instance))
				{
					continue;
				}
				global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0U)
				{
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Matches whole single-byte tags only and returns false for anything else, so the callers
		/// take the skip path.
		/// </summary>
		private static bool ReadField(Stream stream, int num, HeroNameCustomizationRequest instance)
		{
			switch (num)
			{
			case 10:
				instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				return true;
			case 16:
				// The varint is read as 64 bits and truncated to 32, so a negative id written as a
				// 10-byte varint, e.g. -1 as 0xFFFFFFFFFFFFFFFF, reads back as -1.
				instance.ConsumableWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				return true;
			case 24:
				instance.PurchaseAndUse = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
				return true;
			default:
				return false;
			}
		}

		public byte[] ToBytes()
		{
			return HeroNameCustomizationRequest.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, HeroNameCustomizationRequest instance)
		{
			MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			// Thrown before any field byte is written, so nothing reaches the output stream on
			// this failure.
			if (instance.Name == null)
			{
				throw new ProtocolBufferException("Name is required by the proto specification.");
			}
			stream.WriteByte(10);
			byte[] bytes = Encoding.UTF8.GetBytes(instance.Name);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, bytes);
			stream.WriteByte(16);
			// The id is sign-extended to 64 bits, so a negative id takes 10 varint bytes while a
			// small positive one takes 1.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.ConsumableWodId));
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
		}

		public static byte[] SerializeToBytes(HeroNameCustomizationRequest instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroNameCustomizationRequest.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		public static void SerializeLengthDelimited(Stream stream, HeroNameCustomizationRequest instance)
		{
			// Serialized into a separate array first because the varint length has to be written
			// before the body.
			byte[] array = HeroNameCustomizationRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
