/*
 * Holds a pair of int ids as protobuf fields 1 and 2, both varints. The deserializers dispatch on
 * the raw key byte (8 for field 1, 16 for field 2) and skip any other field. Serialize always
 * writes both fields, even when they are zero, so a default instance encodes as 08 00 10 00.
 * HeroQueryResponse reads its field 4 list elements through DeserializeLengthDelimited here.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Hero
{
	[System.Serializable]
	public class HeroSkill : IProtoBuf
	{
		
		/// <summary>
		/// Field 1, key byte 8. A repeated occurrence in the input overwrites the earlier value.
		/// </summary>
		public int CharacteristicWodId;
		
		
		/// <summary>
		/// Field 2, key byte 16. The last occurrence wins.
		/// </summary>
		public int LevelWodId;
		
		
		public HeroSkill()
		{
		}
		/// <summary>
		/// Decodes into this same instance and returns it for the IProtoBuf interface.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HeroSkill.Deserialize(buffer, this);
		}
		public static HeroSkill Deserialize(Stream stream)
		{
			HeroSkill instance = new HeroSkill();
			HeroSkill.Deserialize(stream, instance);
			return instance;
		}
		
		
		public static HeroSkill DeserializeLengthDelimited(Stream stream)
		{
			HeroSkill heroSkill = new HeroSkill();
			HeroSkill.DeserializeLengthDelimited(stream, heroSkill);
			return heroSkill;
		}
		
		
		public static HeroSkill DeserializeLength(Stream stream, int length)
		{
			HeroSkill heroSkill = new HeroSkill();
			HeroSkill.DeserializeLength(stream, length, heroSkill);
			return heroSkill;
		}
		
		public static HeroSkill Deserialize(byte[] buffer)
		{
			HeroSkill heroSkill = new HeroSkill();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroSkill.Deserialize(memoryStream, heroSkill);
			}
			return heroSkill;
		}
		public static HeroSkill Deserialize(byte[] buffer, HeroSkill instance)
		{
			
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				
				HeroSkill.Deserialize(memoryStream, instance);
			}
			return instance;
		}
		public static HeroSkill Deserialize(Stream stream, HeroSkill instance)
		{
			for (;;)
			{
				
				int num = stream.ReadByte();
				int num2 = num;
				if (num != -1)
				{
					// 8 is field 1 and 16 is field 2, both with wire type 0. Any other byte is
					// decoded as a full key and skipped, and field number 0 throws.
					if (num2 != 8)
					{
						if (num2 != 16)
						{
							Key key = ProtocolParser.ReadKey((byte)num, stream);
							uint field = key.Field;
							if (field != 0U)
							{
								
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						else
						{
							// The varint is read as 64 bits and truncated to int. This undoes the
							// sign extension done by Serialize, so -1 sent as ten bytes reads back
							// as -1.
							instance.LevelWodId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					}
					else
					{
						// No continue is needed here: the loop body ends and the next iteration
						// reads the next key.
						instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
					}
				}
				else
				{
					break;
				}
			}
			return instance;
		}
		
		public static HeroSkill DeserializeLengthDelimited(Stream stream, HeroSkill instance)
		{
			// Converts the varint length prefix into an absolute end offset. Parsing must land on
			// it exactly or a ProtocolBufferException is thrown.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			for (;;)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				else
				{
					int num2 = stream.ReadByte();
					if (num2 == -1)
					{
						// The stream ended before the declared length was consumed.
						throw new EndOfStreamException();
					}
					if (num2 != 8)
					{
						if (num2 != 16)
						{
							Key key = ProtocolParser.ReadKey((byte)num2, stream);
							uint field = key.Field;
							if (field != 0U)
							{
								
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						else
						{
							instance.LevelWodId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					}
					else
					{
						instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
					}
				}
			}
			return instance;
		}
		
		public static HeroSkill DeserializeLength(Stream stream, int length, HeroSkill instance)
		{
			// The end offset comes from the caller's length rather than a prefix in the stream.
			long num = stream.Position + (long)length;
			for (;;)
			{
				if (stream.Position >= num)
				{
					if (stream.Position == num)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				else
				{
					int num2 = stream.ReadByte();
					if (num2 == -1)
					{
						throw new EndOfStreamException();
					}
					if (num2 != 8)
					{
						if (num2 != 16)
						{
							Key key = ProtocolParser.ReadKey((byte)num2, stream);
							uint field = key.Field;
							if (field != 0U)
							{
								
								ProtocolParser.SkipKey(stream, key);
								continue;
							}
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						else
						{
							instance.LevelWodId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					}
					else
					{
						instance.CharacteristicWodId = (int)ProtocolParser.ReadUInt64(stream);
					}
				}
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return HeroSkill.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, HeroSkill instance)
		{
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			// Example: CharacteristicWodId 5 and LevelWodId 300 encode as 08 05 10 AC 02. The 300
			// splits into its low seven bits 0x2C with the continuation bit set (0xAC), then 0x02.
			stream.WriteByte(8);
			// The int is widened to long before the ulong cast, so negative ids are sign-extended
			// and take the full ten varint bytes.
			ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.CharacteristicWodId));
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.LevelWodId));
			ProtocolParser.Stack.Push(memoryStream);
		}
		public static byte[] SerializeToBytes(HeroSkill instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroSkill.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		public static void SerializeLengthDelimited(Stream stream, HeroSkill instance)
		{
			// Builds the body first so its length can be written as the varint prefix ahead of it.
			byte[] array = HeroSkill.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
