/*
 * Carries a hero query result: an optional error, an optional hero, and repeated stats, skills and
 * equipment ids. The three deserializers share one switch on the raw first key byte. Fields 1 to 4
 * are matched as length-delimited nested messages and field 5 as a varint; any other key is fully
 * decoded and skipped. Deserializing into an existing instance merges rather than resets: Error
 * and Hero are filled in place and list entries are appended. Serialize writes fields 1 to 5 in
 * order, using a pooled scratch MemoryStream to measure each nested message before its length
 * prefix.
 */
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
using System.Collections.Generic;
using System;
using System.IO;
namespace Com.Elroria.Millennium.Protobuf.Hero
{
	[System.Serializable]
	public class HeroQueryResponse : IProtoBuf
	{
		
		/// <summary>
		/// Field 1, key byte 10. Null means the field was not received, and Serialize omits it
		/// while null.
		/// </summary>
		public ErrorMessage Error;
		
		
		/// <summary>
		/// Field 2, key byte 18. It is omitted from output while null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Hero.Hero Hero;
		
		
		/// <summary>
		/// Field 3, key byte 26. It gains one entry per occurrence of the key in the input.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		
		
		/// <summary>
		/// Field 4, key byte 34. Each element is a length-delimited HeroSkill.
		/// </summary>
		public List<HeroSkill> Skills;
		
		
		/// <summary>
		/// Field 5, key byte 40. Each id is encoded as its own key plus varint, one pair per
		/// element.
		/// </summary>
		public List<long> EquipmentIdList;
		
		
		public HeroQueryResponse()
		{
		}
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HeroQueryResponse.Deserialize(buffer, this);
		}
		public static HeroQueryResponse Deserialize(Stream stream)
		{
			HeroQueryResponse instance = new HeroQueryResponse();
			HeroQueryResponse.Deserialize(stream, instance);
			return instance;
		}
		
		
		public static HeroQueryResponse DeserializeLengthDelimited(Stream stream)
		{
			HeroQueryResponse heroQueryResponse = new HeroQueryResponse();
			HeroQueryResponse.DeserializeLengthDelimited(stream, heroQueryResponse);
			return heroQueryResponse;
		}
		
		public static HeroQueryResponse DeserializeLength(Stream stream, int length)
		{
			HeroQueryResponse heroQueryResponse = new HeroQueryResponse();
			HeroQueryResponse.DeserializeLength(stream, length, heroQueryResponse);
			return heroQueryResponse;
		}
		
		public static HeroQueryResponse Deserialize(byte[] buffer)
		{
			HeroQueryResponse heroQueryResponse = new HeroQueryResponse();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HeroQueryResponse.Deserialize(memoryStream, heroQueryResponse);
			}
			return heroQueryResponse;
		}
		public static HeroQueryResponse Deserialize(byte[] buffer, HeroQueryResponse instance)
		{
			
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				
				HeroQueryResponse.Deserialize(memoryStream, instance);
			}
			return instance;
		}
		public static HeroQueryResponse Deserialize(Stream stream, HeroQueryResponse instance)
		{
			// The lists are created before parsing so the Add calls below never hit null. After
			// any deserialize they are empty rather than null, even if the field was absent.
			if (instance.StatList == null)
			{
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			if (instance.Skills == null)
			{
				instance.Skills = new List<HeroSkill>();
			}
			if (instance.EquipmentIdList == null)
			{
				instance.EquipmentIdList = new List<long>();
			}
			for (;;)
			{
				int num = stream.ReadByte();
				int num2 = num;
				if (num != -1)
				{
					// A key byte is (field << 3) | wire type. 10, 18, 26 and 34 are fields 1 to 4
					// with wire type 2, and 40 is field 5 with wire type 0. A packed field 5 would
					// arrive as key 42 and take the skip path below.
					switch (num2)
					{
						case 10:
						{
							// A second occurrence of field 1 is merged into the existing
							// ErrorMessage instead of replacing it, which matches protobuf's rule
							// for embedded messages.
							if (instance.Error == null)
							{
								instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
								continue;
							}
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}
						case 18:
						{
							if (instance.Hero == null)
							{
								instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
								continue;
							}
							Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
							continue;
						}
						case 26:
						{
							instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
							continue;
						}
						case 34:
						{
							instance.Skills.Add(HeroSkill.DeserializeLengthDelimited(stream));
							continue;
						}
						case 40:
						{
							// The varint is read as ulong and cast back. An id written by
							// Serialize as a negative long returns unchanged; for example -1
							// travels as 0xFFFFFFFFFFFFFFFF in ten varint bytes.
							instance.EquipmentIdList.Add((long)ProtocolParser.ReadUInt64(stream));
							continue;
						}
					}
					// Any other byte is treated as the start of a key and fully decoded. A key of
					// field 0 is rejected as corrupt.
					Key key = ProtocolParser.ReadKey((byte)num, stream);
					uint field = key.Field;
					if (field != 0U)
					{
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				break;
			}
			return instance;
		}
		
		public static HeroQueryResponse DeserializeLengthDelimited(Stream stream, HeroQueryResponse instance)
		{
			if (instance.StatList == null)
			{
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			if (instance.Skills == null)
			{
				instance.Skills = new List<HeroSkill>();
			}
			if (instance.EquipmentIdList == null)
			{
				instance.EquipmentIdList = new List<long>();
			}
			// Reads the varint length prefix and turns it into an absolute end offset in the
			// stream.
			long num = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			num += stream.Position;
			for (;;)
			{
				// The loop stops exactly at the end offset. Overrunning it through a nested or
				// skipped field throws "Read past max limit".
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
					// The stream ran out before the declared length was consumed.
					if (num2 == -1)
					{
						throw new EndOfStreamException();
					}
					switch (num2)
					{
						case 10:
						{
							if (instance.Error == null)
							{
								instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
								continue;
							}
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}
						case 18:
						{
							if (instance.Hero == null)
							{
								instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
								continue;
							}
							Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
							continue;
						}
						case 26:
						{
							instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
							continue;
						}
						case 34:
						{
							instance.Skills.Add(HeroSkill.DeserializeLengthDelimited(stream));
							continue;
						}
						case 40:
						{
							instance.EquipmentIdList.Add((long)ProtocolParser.ReadUInt64(stream));
							continue;
						}
					}
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0U)
					{
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
			}
			return instance;
		}
		
		public static HeroQueryResponse DeserializeLength(Stream stream, int length, HeroQueryResponse instance)
		{
			if (instance.StatList == null)
			{
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			}
			if (instance.Skills == null)
			{
				instance.Skills = new List<HeroSkill>();
			}
			if (instance.EquipmentIdList == null)
			{
				instance.EquipmentIdList = new List<long>();
			}
			// Same parse as above, with the end offset taken from the caller's length instead of a
			// prefix in the stream.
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
					switch (num2)
					{
						case 10:
						{
							if (instance.Error == null)
							{
								instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
								continue;
							}
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}
						case 18:
						{
							if (instance.Hero == null)
							{
								instance.Hero = Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream);
								continue;
							}
							Com.Elroria.Millennium.Protobuf.Hero.Hero.DeserializeLengthDelimited(stream, instance.Hero);
							continue;
						}
						case 26:
						{
							instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
							continue;
						}
						case 34:
						{
							instance.Skills.Add(HeroSkill.DeserializeLengthDelimited(stream));
							continue;
						}
						case 40:
						{
							instance.EquipmentIdList.Add((long)ProtocolParser.ReadUInt64(stream));
							continue;
						}
					}
					Key key = ProtocolParser.ReadKey((byte)num2, stream);
					uint field = key.Field;
					if (field != 0U)
					{
						
						ProtocolParser.SkipKey(stream, key);
						continue;
					}
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
			}
			return instance;
		}
		public byte[] ToBytes()
		{
			return HeroQueryResponse.SerializeToBytes(this);
		}
		public static void Serialize(Stream stream, HeroQueryResponse instance)
		{
			// Takes a scratch stream from the shared ProtocolParser.Stack and pushes it back at
			// the end. HeroSkill.Serialize pops its own scratch stream, so nested calls do not
			// overwrite this one while it is in use.
			MemoryStream memoryStream = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing the scratch stream before each nested message makes its Length exactly
				// that message's size. That size is written as the varint prefix before the bytes
				// are copied. Example: an ErrorMessage of 7 bytes is written as 0A 07 followed by
				// those 7 bytes.
				memoryStream.SetLength(0L);
				ErrorMessage.Serialize(memoryStream, instance.Error);
				uint value = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value);
				memoryStream.WriteTo(stream);
			}
			if (instance.Hero != null)
			{
				stream.WriteByte(18);
				memoryStream.SetLength(0L);
				Com.Elroria.Millennium.Protobuf.Hero.Hero.Serialize(memoryStream, instance.Hero);
				uint value2 = (uint)memoryStream.Length;
				ProtocolParser.WriteUInt32(stream, value2);
				memoryStream.WriteTo(stream);
			}
			if (instance.StatList != null)
			{
				// Each stat gets its own key byte and length prefix; repeated messages are never
				// packed together.
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat current in instance.StatList)
				{
					stream.WriteByte(26);
					memoryStream.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(memoryStream, current);
					uint value3 = (uint)memoryStream.Length;
					ProtocolParser.WriteUInt32(stream, value3);
					memoryStream.WriteTo(stream);
				}
			}
			if (instance.Skills != null)
			{
				foreach (HeroSkill current2 in instance.Skills)
				{
					stream.WriteByte(34);
					memoryStream.SetLength(0L);
					HeroSkill.Serialize(memoryStream, current2);
					uint value4 = (uint)memoryStream.Length;
					ProtocolParser.WriteUInt32(stream, value4);
					memoryStream.WriteTo(stream);
				}
			}
			if (instance.EquipmentIdList != null)
			{
				// Ids are written unpacked, one key 40 per id. The ulong cast keeps the bit
				// pattern, so a negative id takes ten varint bytes.
				foreach (long current3 in instance.EquipmentIdList)
				{
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, (ulong)current3);
				}
			}
			ProtocolParser.Stack.Push(memoryStream);
		}
		public static byte[] SerializeToBytes(HeroQueryResponse instance)
		{
			byte[] result;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HeroQueryResponse.Serialize(memoryStream, instance);
				result = memoryStream.ToArray();
			}
			return result;
		}
		public static void SerializeLengthDelimited(Stream stream, HeroQueryResponse instance)
		{
			// Serializes into a temporary array first, because the length prefix must be known
			// before the body is written.
			byte[] array = HeroQueryResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)array.Length);
			stream.Write(array, 0, array.Length);
		}
	}
}
