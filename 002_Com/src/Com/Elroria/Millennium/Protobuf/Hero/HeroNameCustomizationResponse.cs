/*
 * Encodes and decodes a four-field message: an optional error, an optional hero, and two repeated
 * lists of nested messages. Every decode path first makes sure both lists exist, then reads either
 * to the end of the stream or up to a byte limit. Each key byte goes to ReadField first, and
 * unknown fields are skipped. All four fields are length-delimited nested messages, so ReadField
 * delegates to each nested type's DeserializeLengthDelimited. Serialize writes each nested message
 * into a pooled scratch MemoryStream to learn its length before copying it out. Decoding into an
 * existing instance updates singular nested messages in place and appends list items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Hero
{
	[global::System.Serializable]
	public class HeroNameCustomizationResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1, tag 10, left out of the output when null.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, tag 18. The type name is fully qualified because the bare name Hero would refer
		/// to this field.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Hero.Hero Hero;
		/// <summary>
		/// Field 3, tag 26, written as one tag-and-length entry per element.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity> RemainingConsumable;
		/// <summary>
		/// Field 4, tag 34, written as one tag-and-length entry per element.
		/// </summary>
		public List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;

		/// <summary>
		/// Decodes into this instance, so list items in the buffer are appended to the existing
		/// ones and any nested message present is decoded into the existing object.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HeroNameCustomizationResponse.Deserialize(buffer, this);
		}

		public static HeroNameCustomizationResponse Deserialize(Stream stream)
		{
			HeroNameCustomizationResponse HeroNameCustomizationResponse = new HeroNameCustomizationResponse();
			HeroNameCustomizationResponse.Deserialize(stream, HeroNameCustomizationResponse);
			return HeroNameCustomizationResponse;
		}

		public static HeroNameCustomizationResponse DeserializeLengthDelimited(Stream stream)
		{
			HeroNameCustomizationResponse HeroNameCustomizationResponse = new HeroNameCustomizationResponse();
			HeroNameCustomizationResponse.DeserializeLengthDelimited(stream, HeroNameCustomizationResponse);
			return HeroNameCustomizationResponse;
		}

		public static HeroNameCustomizationResponse DeserializeLength(Stream stream, int length)
		{
			HeroNameCustomizationResponse HeroNameCustomizationResponse = new HeroNameCustomizationResponse();
			HeroNameCustomizationResponse.DeserializeLength(stream, length, HeroNameCustomizationResponse);
			return HeroNameCustomizationResponse;
		}

		public static HeroNameCustomizationResponse Deserialize(byte[] buffer)
		{
			HeroNameCustomizationResponse HeroNameCustomizationResponse = new HeroNameCustomizationResponse();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroNameCustomizationResponse.Deserialize(memoryStream, HeroNameCustomizationResponse);
			}
			return HeroNameCustomizationResponse;
		}

		public static HeroNameCustomizationResponse Deserialize(byte[] buffer, HeroNameCustomizationResponse instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroNameCustomizationResponse.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		public static HeroNameCustomizationResponse Deserialize(Stream stream, HeroNameCustomizationResponse instance)
		{
			// The lists are created before reading because ReadField adds to them without a null
			// check. An instance decoded from empty input therefore ends up with two empty lists,
			// not null.
			if (instance.RemainingConsumable == null)
			{
				instance.RemainingConsumable = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			if (instance.StatList == null)
			{
				instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				if (HeroNameCustomizationResponse.ReadField(stream, num, instance))
				{
					continue;
				}
				// For an unknown tag, this decodes the full varint key, rejects field 0 and skips
				// the value by its wire type.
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

		public static HeroNameCustomizationResponse DeserializeLengthDelimited(Stream stream, HeroNameCustomizationResponse instance)
		{
			if (instance.RemainingConsumable == null)
			{
				instance.RemainingConsumable = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			if (instance.StatList == null)
			{
				instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			// The limit is the position after the varint prefix plus the length. For example,
			// prefix 40 read at position 10 leaves Position at 11 and gives a limit of 51.
			long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			return HeroNameCustomizationResponse.ReadUntil(stream, length, instance);
		}

		public static HeroNameCustomizationResponse DeserializeLength(Stream stream, int length, HeroNameCustomizationResponse instance)
		{
			if (instance.RemainingConsumable == null)
			{
				instance.RemainingConsumable = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
			if (instance.StatList == null)
			{
				instance.StatList = new List<global::Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			long num = stream.Position + (long)length;
			return HeroNameCustomizationResponse.ReadUntil(stream, num, instance);
		}

		private static HeroNameCustomizationResponse ReadUntil(Stream stream, long limit, HeroNameCustomizationResponse instance)
		{
			for (;;)
			{
				// Reading stops exactly at the limit; overshooting it means a nested field claimed
				// more bytes than the outer length allowed.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int num = stream.ReadByte();
				if (num == -1)
				{
					throw new EndOfStreamException();
				}
				if (HeroNameCustomizationResponse.ReadField(stream, num, instance))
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

		private static bool ReadField(Stream stream, int num, HeroNameCustomizationResponse instance)
		{
			switch (num)
			{
			case 10:
				// The first occurrence of field 1 creates the error object. A later occurrence is
				// decoded into that same object rather than replacing it.
				if (instance.Error == null)
				{
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				}
				else
				{
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
				}
				return true;
			case 18:
				// Follows the same rule as field 1: a later occurrence is decoded into the
				// existing hero.
				if (instance.Hero == null)
				{
					instance.Hero = global::Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
				}
				else
				{
					global::Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
				}
				return true;
			case 26:
				// Each occurrence of tag 26 adds one new item to the list that the calling method
				// created.
				instance.RemainingConsumable.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				return true;
			case 34:
				instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
				return true;
			default:
				return false;
			}
		}

		public byte[] ToBytes()
		{
			return HeroNameCustomizationResponse.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, HeroNameCustomizationResponse instance)
		{
			// Pooled scratch stream for nested messages, pushed back to the pool at the end of
			// this method.
			MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// The scratch stream is cleared before each nested message so the written length
				// covers only that message. For example, a 7-byte error body is written as tag 10,
				// length 7, then those 7 bytes.
				memoryStream.SetLength(0L);
				ErrorMessage.Serialize(memoryStream, instance.Error);
				uint num = (uint)memoryStream.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
				// WriteTo copies the scratch contents right after the length prefix, which is the
				// layout DeserializeLengthDelimited reads back.
				memoryStream.WriteTo(stream);
			}
			if (instance.Hero != null)
			{
				stream.WriteByte(18);
				memoryStream.SetLength(0L);
				global::Com.Elroria.Millennium.Protobuf.Hero.Hero.Serialize(memoryStream, instance.Hero);
				uint num2 = (uint)memoryStream.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num2);
				memoryStream.WriteTo(stream);
			}
			if (instance.RemainingConsumable != null)
			{
				// A null list writes nothing, just like an empty one, and elements are written in
				// list order.
				foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Quantity quantity in instance.RemainingConsumable)
				{
					stream.WriteByte(26);
					memoryStream.SetLength(0L);
					global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(memoryStream, quantity);
					uint num3 = (uint)memoryStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num3);
					memoryStream.WriteTo(stream);
				}
			}
			if (instance.StatList != null)
			{
				foreach (global::Com.Elroria.Millennium.Protobuf.Commons.Stat stat in instance.StatList)
				{
					stream.WriteByte(34);
					memoryStream.SetLength(0L);
					global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(memoryStream, stat);
					uint num4 = (uint)memoryStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num4);
					memoryStream.WriteTo(stream);
				}
			}
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
		}

		public static byte[] SerializeToBytes(HeroNameCustomizationResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroNameCustomizationResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		public static void SerializeLengthDelimited(Stream stream, HeroNameCustomizationResponse instance)
		{
			// The whole message is serialized first so its byte count can be written as the varint
			// prefix.
			byte[] array = HeroNameCustomizationResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
