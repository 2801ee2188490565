/*
 * Encodes and decodes a seven-field message made of integer scalars, an optional name string and
 * two repeated integer lists. Decoding makes sure both lists exist, then reads keys either to the
 * end of the stream or up to a byte limit. ReadField handles the seven known tags, and any other
 * field is skipped. Serialize writes fields in field-number order: the four scalar integers
 * always, the name only when non-null, and each list element with its own tag. Decoding into an
 * existing instance overwrites the scalars that appear and appends to the lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Mail
{
	[global::System.Serializable]
	public class HeroModule : IProtoBuf
	{
		/// <summary>
		/// Field 1, tag 8, a varint that is always written.
		/// </summary>
		public int Stage;
		/// <summary>
		/// Field 2, tag 18, a UTF-8 length-delimited string left out of the output when null.
		/// </summary>
		public string Name;
		public int Level;
		/// <summary>
		/// Field 4, tag 32. It is cast to and from ulong, so negative values round-trip as 10-byte
		/// varints.
		/// </summary>
		public long Experience;
		/// <summary>
		/// Field 5, tag 40, written as one varint with its own tag per element.
		/// </summary>
		public List<int> Boosts;
		/// <summary>
		/// Field 6, tag 48, with the same layout as Boosts.
		/// </summary>
		public List<int> EquipmentBoosts;
		/// <summary>
		/// Field 7, tag 56, always written.
		/// </summary>
		public int VisualId;

		/// <summary>
		/// Decodes into this instance, so list entries in the buffer are appended to the existing
		/// ones.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HeroModule.Deserialize(buffer, this);
		}

		public static HeroModule Deserialize(Stream stream)
		{
			HeroModule HeroModule = new HeroModule();
			HeroModule.Deserialize(stream, HeroModule);
			return HeroModule;
		}

		public static HeroModule DeserializeLengthDelimited(Stream stream)
		{
			HeroModule HeroModule = new HeroModule();
			HeroModule.DeserializeLengthDelimited(stream, HeroModule);
			return HeroModule;
		}

		public static HeroModule DeserializeLength(Stream stream, int length)
		{
			HeroModule HeroModule = new HeroModule();
			HeroModule.DeserializeLength(stream, length, HeroModule);
			return HeroModule;
		}

		public static HeroModule Deserialize(byte[] buffer)
		{
			HeroModule HeroModule = new HeroModule();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroModule.Deserialize(memoryStream, HeroModule);
			}
			return HeroModule;
		}

		public static HeroModule Deserialize(byte[] buffer, HeroModule instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroModule.Deserialize(memoryStream, instance);
			}
			return instance;
		}

		public static HeroModule Deserialize(Stream stream, HeroModule instance)
		{
			// Both lists must exist before the loop because ReadField calls Add on them directly.
			if (instance.Boosts == null)
			{
				instance.Boosts = new List<int>();
			}
			if (instance.EquipmentBoosts == null)
			{
				instance.EquipmentBoosts = new List<int>();
			}
			for (;;)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				if (HeroModule.ReadField(stream, num, instance))
				{
					continue;
				}
				// The byte is not one of the seven tags, so the full key is decoded, field 0 is
				// rejected and the value is skipped by wire type.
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

		public static HeroModule DeserializeLengthDelimited(Stream stream, HeroModule instance)
		{
			if (instance.Boosts == null)
			{
				instance.Boosts = new List<int>();
			}
			if (instance.EquipmentBoosts == null)
			{
				instance.EquipmentBoosts = new List<int>();
			}
			// The limit is the position after the varint prefix plus the length, so the stream
			// must support Position.
			long length = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			length += stream.Position;
			return HeroModule.ReadUntil(stream, length, instance);
		}

		public static HeroModule DeserializeLength(Stream stream, int length, HeroModule instance)
		{
			if (instance.Boosts == null)
			{
				instance.Boosts = new List<int>();
			}
			if (instance.EquipmentBoosts == null)
			{
				instance.EquipmentBoosts = new List<int>();
			}
			long num = stream.Position + (long)length;
			return HeroModule.ReadUntil(stream, num, instance);
		}

		private static HeroModule ReadUntil(Stream stream, long limit, HeroModule instance)
		{
			for (;;)
			{
				// Reaching the limit exactly ends the message; going past it, or hitting end of
				// stream before it, is an error.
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
				if (HeroModule.ReadField(stream, num, instance))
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
		/// Only the one-tag-per-value form of the lists is matched here, as tags 40 and 48. Any
		/// other key byte returns false and goes to the skip path.
		/// </summary>
		private static bool ReadField(Stream stream, int num, HeroModule instance)
		{
			switch (num)
			{
			case 8:
				instance.Stage = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				return true;
			case 18:
				instance.Name = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				return true;
			case 24:
				instance.Level = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				return true;
			case 32:
				instance.Experience = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				return true;
			case 40:
				// Each tag 40 appends one value, so a list of three Boosts arrives as three
				// separate key-value pairs.
				instance.Boosts.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
				return true;
			case 48:
				instance.EquipmentBoosts.Add((int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
				return true;
			case 56:
				instance.VisualId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				return true;
			default:
				return false;
			}
		}

		public byte[] ToBytes()
		{
			return HeroModule.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, HeroModule instance)
		{
			MemoryStream memoryStream = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			// Stage is sign-extended before the varint write. Stage -1 becomes 0xFFFFFFFFFFFFFFFF
			// and takes 10 bytes, while Stage 3 takes one byte after the tag.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.Stage));
			if (instance.Name != null)
			{
				stream.WriteByte(18);
				byte[] bytes = Encoding.UTF8.GetBytes(instance.Name);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, bytes);
			}
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.Level));
			stream.WriteByte(32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Experience);
			// A null or empty list adds no bytes, and reading such output back gives an empty
			// list.
			if (instance.Boosts != null)
			{
				foreach (int num in instance.Boosts)
				{
					stream.WriteByte(40);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)((long)num));
				}
			}
			if (instance.EquipmentBoosts != null)
			{
				foreach (int num2 in instance.EquipmentBoosts)
				{
					stream.WriteByte(48);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)((long)num2));
				}
			}
			stream.WriteByte(56);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.VisualId));
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(memoryStream);
		}

		public static byte[] SerializeToBytes(HeroModule instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroModule.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}

		public static void SerializeLengthDelimited(Stream stream, HeroModule instance)
		{
			// Serialized into its own array first so its length can be written in front of it.
			byte[] array = HeroModule.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
