/*
 * Carries an int id and a bool flag as protobuf fields 1 (varint, key 8) and 2 (bool, key 16). The
 * byte-array overloads wrap the buffer in a MemoryStream. Every path ends in one of three loops:
 * to end of stream, to a varint length prefix, or to a caller-given length. Unrecognised keys are
 * decoded and skipped, and field number 0 throws. Serialize writes both fields every time, so 0
 * and false are sent explicitly rather than omitted.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Hero
{
	[System.Serializable]
	public class HeroSkillResetAllRequest : IProtoBuf
	{
		
		/// <summary>
		/// Field 1, key byte 8. Negative values are sign-extended to ten varint bytes on output and
		/// truncated back to int on input.
		/// </summary>
		public int ConsumableWodId;
		
		
		/// <summary>
		/// Field 2, key byte 16. It is parsed and written through ProtocolParser's bool helpers.
		/// </summary>
		public bool PurchaseAndUse;
		
		
		public HeroSkillResetAllRequest()
		{
		}
		public IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes into this instance and returns it, so the IProtoBuf interface can decode
			// without knowing the concrete type.
			return HeroSkillResetAllRequest.Deserialize(buffer, this);
		}
		public static HeroSkillResetAllRequest Deserialize(Stream stream)
		{
			HeroSkillResetAllRequest instance = new HeroSkillResetAllRequest();
			HeroSkillResetAllRequest.Deserialize(stream, instance);
			return instance;
		}
		
		
		public static HeroSkillResetAllRequest DeserializeLengthDelimited(Stream stream)
		{
			HeroSkillResetAllRequest heroSkillResetAllRequest = new HeroSkillResetAllRequest();
			HeroSkillResetAllRequest.DeserializeLengthDelimited(stream, heroSkillResetAllRequest);
			return heroSkillResetAllRequest;
		}
		
		
		public static HeroSkillResetAllRequest DeserializeLength(Stream stream, int length)
		{
			HeroSkillResetAllRequest heroSkillResetAllRequest = new HeroSkillResetAllRequest();
			HeroSkillResetAllRequest.DeserializeLength(stream, length, heroSkillResetAllRequest);
			return heroSkillResetAllRequest;
		}
		
		public static HeroSkillResetAllRequest Deserialize(byte[] buffer)
		{
			HeroSkillResetAllRequest heroSkillResetAllRequest = new HeroSkillResetAllRequest();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroSkillResetAllRequest.Deserialize(memoryStream, heroSkillResetAllRequest);
			}
			return heroSkillResetAllRequest;
		}
		public static HeroSkillResetAllRequest Deserialize(byte[] buffer, HeroSkillResetAllRequest instance)
		{
			
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				
				HeroSkillResetAllRequest.Deserialize(memoryStream, instance);
			}
			return instance;
		}
		public static HeroSkillResetAllRequest Deserialize(Stream stream, HeroSkillResetAllRequest instance)
		{
			for (;;)
			{
				
				int num = stream.ReadByte();
				int num2 = num;
				if (num != -1)
				{
					// 8 is field 1 and 16 is field 2, both wire type 0. Any other byte starts a
					// full key, which is skipped unless its field number is 0.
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
							// A repeated field 2 overwrites the earlier flag; the last one in the
							// stream wins.
							instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
							continue;
						}
					}
					else
					{
						// The 64-bit varint is truncated to int. The loop then reads the next key
						// without an explicit continue.
						instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
					}
				}
				else
				{
					break;
				}
			}
			return instance;
		}
		
		public static HeroSkillResetAllRequest DeserializeLengthDelimited(Stream stream, HeroSkillResetAllRequest instance)
		{
			// The varint prefix plus the current position gives the end offset. Example: prefix
			// 0x04 read at offset 0 leaves Position 1, so the message ends at offset 5.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			for (;;)
			{
				// Finishing exactly on the end offset completes the message. Overshooting it
				// through a skipped field throws "Read past max limit".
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
							instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
							continue;
						}
					}
					else
					{
						instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
					}
				}
			}
			return instance;
		}
		
		public static HeroSkillResetAllRequest DeserializeLength(Stream stream, int length, HeroSkillResetAllRequest instance)
		{
			// Same parse, but the caller gives the body length, so no prefix is read from the
			// stream.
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
							instance.PurchaseAndUse = ProtocolParser.ReadBool(stream);
							continue;
						}
					}
					else
					{
						instance.ConsumableWodId = (int)ProtocolParser.ReadUInt64(stream);
					}
				}
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return HeroSkillResetAllRequest.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, HeroSkillResetAllRequest instance)
		{
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			// Example: ConsumableWodId 7 and PurchaseAndUse true encode as 08 07 10 01, four bytes
			// in total.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)((long)instance.ConsumableWodId));
			stream.WriteByte(16);
			ProtocolParser.WriteBool(stream, instance.PurchaseAndUse);
			ProtocolParser.Stack.Push(memoryStream);
		}
		public static byte[] SerializeToBytes(HeroSkillResetAllRequest instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroSkillResetAllRequest.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		public static void SerializeLengthDelimited(Stream stream, HeroSkillResetAllRequest instance)
		{
			// Serializes into an array first so its length can be written as the varint prefix,
			// matching what DeserializeLengthDelimited reads.
			byte[] array = HeroSkillResetAllRequest.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
