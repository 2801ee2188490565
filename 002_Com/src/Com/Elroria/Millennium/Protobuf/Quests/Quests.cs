/*
 * Reads and writes two protocol buffers messages for querying quests. The request holds a single
 * boolean flag in field 1. The response carries an optional nested error message, two repeated
 * quest lists, a seconds counter and a boolean. Each class has overloads that create or reuse an
 * instance, all ending in one of two loops: Deserialize(Stream, instance), which reads until the
 * stream ends, or DeserializeLength, which stops at a byte count and is reached through
 * DeserializeLengthDelimited for framed data. Serialize writes fields in ascending field-number
 * order, and SerializeLengthDelimited puts a varint length in front.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Com.Elroria.Millennium.Protobuf.Quests
{
	[global::System.Serializable]
	public class QuestQueryRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, a varint. Serialize writes it even when false, so a serialized request is never
		/// empty.
		/// </summary>
		public bool IgnoreUnchanged;
		
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize(buffer,this);
		}
		public static QuestQueryRequest Deserialize(Stream stream)
		{
			var instance = new QuestQueryRequest();
			Deserialize(stream, instance);
			return instance;
		}
		public static QuestQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new QuestQueryRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static QuestQueryRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new QuestQueryRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static QuestQueryRequest Deserialize(byte[] buffer)
		{
			var instance = new QuestQueryRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static QuestQueryRequest Deserialize(byte[] buffer, QuestQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		
		
		/// <summary>
		/// Reads until ReadByte returns -1, so the message must occupy the rest of the stream. A
		/// field that appears more than once keeps its last value, and unknown fields are skipped.
		/// </summary>
		public static QuestQueryRequest Deserialize(Stream stream, QuestQueryRequest instance)
		{
			while (true)
			{
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						return instance;
					// Tag 8 is field 1 with wire type 0 (1 << 3 | 0), a varint.
					case 8:
						
						instance.IgnoreUnchanged = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		public static QuestQueryRequest DeserializeLengthDelimited(Stream stream, QuestQueryRequest instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static QuestQueryRequest DeserializeLength(Stream stream, int length, QuestQueryRequest instance)
		{
			// Bounds the read to length bytes past the current position. Landing exactly on limit
			// ends the message, overshooting it throws, and the stream ending before it throws
			// EndOfStreamException. A length of 0 returns the instance unchanged.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit) {
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int field = stream.ReadByte();
				if (field == -1) { throw new global::System.IO.EndOfStreamException(); }
				switch (field)
				{
					case 8:
						
						instance.IgnoreUnchanged = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, QuestQueryRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
		
			stream.WriteByte(8);
			ProtocolParser.WriteBool(stream, instance.IgnoreUnchanged);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(QuestQueryRequest instance)
		{
			using(var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
		}
		
		public static void SerializeLengthDelimited(Stream stream, QuestQueryRequest instance)
		{
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}
	
}

namespace Com.Elroria.Millennium.Protobuf.Quests
{
	[global::System.Serializable]
	public class QuestQueryResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, an embedded message. It stays null when absent from the input and is written
		/// only when non-null.
		/// </summary>
		public ErrorMessage Error;
		public List<BaseQuest> BaseQuestList;
		public List<DailyQuest> DailyQuestList;
		/// <summary>
		/// Field 4, carried as an unsigned varint and cast between long and ulong on both sides, so
		/// negative values round-trip. For example, -1 is written as ulong 0xFFFFFFFFFFFFFFFF, a
		/// ten-byte varint, and read back as -1.
		/// </summary>
		public long DailyQuestsSecondsRemaining;
		public bool LootboxAvailable;
		
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize(buffer,this);
		}
		public static QuestQueryResponse Deserialize(Stream stream)
		{
			var instance = new QuestQueryResponse();
			Deserialize(stream, instance);
			return instance;
		}
		public static QuestQueryResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new QuestQueryResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static QuestQueryResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new QuestQueryResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static QuestQueryResponse Deserialize(byte[] buffer)
		{
			var instance = new QuestQueryResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static QuestQueryResponse Deserialize(byte[] buffer, QuestQueryResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Lists are created only if null, so reusing an instance appends to the earlier elements
		/// rather than replacing them.
		/// </summary>
		public static QuestQueryResponse Deserialize(Stream stream, QuestQueryResponse instance)
		{
			if(instance.BaseQuestList == null)
				instance.BaseQuestList = new List<BaseQuest>();
			if(instance.DailyQuestList == null)
				instance.DailyQuestList = new List<DailyQuest>();
			while (true)
			{
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						return instance;
					case 10:
						// The first occurrence of field 1 creates the ErrorMessage. A later
						// occurrence is deserialized into the existing object, merging its fields
						// instead of replacing it.
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						
						instance.BaseQuestList.Add(BaseQuest.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						
						instance.DailyQuestList.Add(DailyQuest.DeserializeLengthDelimited(stream));
						continue;
					// Tags 32 and 40 are fields 4 and 5 with varint wire type (4 << 3 and 5 << 3).
					case 32:
						
						instance.DailyQuestsSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						
						instance.LootboxAvailable = ProtocolParser.ReadBool(stream);
						continue;
					default:
						// Unknown keys, including the multi-byte keys of fields 16 and higher, are
						// decoded starting from the byte already read and skipped by wire type.
						// Field 0 is invalid and means the stream is corrupt or out of step.
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		/// <summary>
		/// Reads the varint length prefix and parses exactly that many bytes, leaving the stream
		/// just after the message so the caller can continue with its next field.
		/// </summary>
		public static QuestQueryResponse DeserializeLengthDelimited(Stream stream, QuestQueryResponse instance)
		{
			if(instance.BaseQuestList == null)
				instance.BaseQuestList = new List<BaseQuest>();
			if(instance.DailyQuestList == null)
				instance.DailyQuestList = new List<DailyQuest>();
			long length = ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		public static QuestQueryResponse DeserializeLength(Stream stream, int length, QuestQueryResponse instance)
		{
			if(instance.BaseQuestList == null)
				instance.BaseQuestList = new List<BaseQuest>();
			if(instance.DailyQuestList == null)
				instance.DailyQuestList = new List<DailyQuest>();
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit) {
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int field = stream.ReadByte();
				if (field == -1) { throw new global::System.IO.EndOfStreamException(); }
				switch (field)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						
						instance.BaseQuestList.Add(BaseQuest.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						
						instance.DailyQuestList.Add(DailyQuest.DeserializeLengthDelimited(stream));
						continue;
					case 32:
						
						instance.DailyQuestsSecondsRemaining = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 40:
						
						instance.LootboxAvailable = ProtocolParser.ReadBool(stream);
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						if(key.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, QuestQueryResponse instance)
		{
			// Each nested message is serialized into this scratch buffer first, so its length is
			// known before the tag, length and body are written. The buffer is pushed back on the
			// stack at the end.
			var msField = ProtocolParser.Stack.Pop();
			
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint tempLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, tempLength);
				msField.WriteTo(stream);
			}
			if(instance.BaseQuestList != null)
			{
				foreach(var subinstance in instance.BaseQuestList)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					BaseQuest.Serialize(msField, subinstance);
					uint tempLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, tempLength);
					msField.WriteTo(stream);
				}
			}
			if(instance.DailyQuestList != null)
			{
				foreach(var subinstance in instance.DailyQuestList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					DailyQuest.Serialize(msField, subinstance);
					uint tempLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, tempLength);
					msField.WriteTo(stream);
				}
			}
			
			// Fields 4 and 5 are scalars and are always written, even when zero or false. The
			// error and the list items, by contrast, are written only when present.
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.DailyQuestsSecondsRemaining);
			stream.WriteByte(40);
			ProtocolParser.WriteBool(stream, instance.LootboxAvailable);
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(QuestQueryResponse instance)
		{
			using(var ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
		}
		
		public static void SerializeLengthDelimited(Stream stream, QuestQueryResponse instance)
		{
			// Serializes into a separate array first because the varint length must come before
			// the body.
			var data = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}

	}
	
}
