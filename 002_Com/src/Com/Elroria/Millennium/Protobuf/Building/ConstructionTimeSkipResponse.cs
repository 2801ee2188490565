/*
 * Carries a construction time-skip reply as a protocol buffer message and converts it to and from
 * bytes with the SilentOrbit ProtocolBuffers runtime. Every Deserialize overload funnels into one
 * of three loops: read until the stream ends, read a varint length prefix and stop after that many
 * bytes, or stop after a length the caller gives. Each loop matches single-byte keys for fields 1
 * to 7, merges nested messages, appends repeated entries and skips fields it does not know.
 * Serialize writes the fields in field-number order. It borrows a scratch MemoryStream from
 * ProtocolParser.Stack to measure each nested message before writing it.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Building
{
	[global::System.Serializable]
	public class ConstructionTimeSkipResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, length-delimited. It is written only when not null, and on read it is merged
		/// into an existing instance rather than replaced.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, varint. It is always written, even when zero.
		/// </summary>
		public long BaseId;
		/// <summary>
		/// Field 3, a repeated message where each element is its own key 26 entry. Deserializing
		/// appends to this list, so reading into a reused instance keeps the earlier elements.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ItemList;
		/// <summary>
		/// Field 5, length-delimited. On read it is merged into an existing instance, the same way
		/// as Error.
		/// </summary>
		public BuildingTask BuildingTask;
		/// <summary>
		/// Field 6, varint. It is always written, even when zero.
		/// </summary>
		public long TaskId;
		/// <summary>
		/// Field 7, a repeated int. Each element is written as one key 56 byte plus a varint, not
		/// as a packed block.
		/// </summary>
		public List<int> SlotRestrictionWodIds;
		public ConstructionTimeSkipResponse()
		{
		}


		/// <summary>
		/// Reads buffer into this object. Scalars are overwritten, and list entries are added after
		/// any that are already present.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return ConstructionTimeSkipResponse.Deserialize(buffer, this);
		}

		/// <summary>
		/// Parses a fresh instance from the current position up to the end of the stream, so the
		/// stream must hold only this message.
		/// </summary>
		public static ConstructionTimeSkipResponse Deserialize(Stream stream)
		{
			ConstructionTimeSkipResponse instance = new ConstructionTimeSkipResponse();
			ConstructionTimeSkipResponse.Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count in front of the message, as SerializeLengthDelimited writes
		/// it.
		/// </summary>
		public static ConstructionTimeSkipResponse DeserializeLengthDelimited(Stream stream)
		{
			ConstructionTimeSkipResponse instance = new ConstructionTimeSkipResponse();
			ConstructionTimeSkipResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ConstructionTimeSkipResponse DeserializeLength(Stream stream, int length)
		{
			ConstructionTimeSkipResponse instance = new ConstructionTimeSkipResponse();
			ConstructionTimeSkipResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ConstructionTimeSkipResponse Deserialize(byte[] buffer)
		{
			ConstructionTimeSkipResponse instance = new ConstructionTimeSkipResponse();
			using (var ms = new MemoryStream(buffer))
				ConstructionTimeSkipResponse.Deserialize(ms, instance);
			return instance;
		}

		public static ConstructionTimeSkipResponse Deserialize(byte[] buffer, ConstructionTimeSkipResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				ConstructionTimeSkipResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte returns -1. A scalar seen twice keeps its last value, and a
		/// nested message seen twice is merged.
		/// </summary>
		public static ConstructionTimeSkipResponse Deserialize(Stream stream, ConstructionTimeSkipResponse instance)
		{
			// The lists are created up front so the cases below can add to them without null
			// checks. Lists that already exist are kept, not cleared.
			if (instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if (instance.ItemList == null)
				instance.ItemList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.SlotRestrictionWodIds == null)
				instance.SlotRestrictionWodIds = new List<int>();

			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				// Each case byte is a protobuf key, (field << 3) | wire type. For example, 10 is
				// field 1 with type 2, 16 is field 2 with type 0, and 56 is field 7 with type 0.
				// Keys for fields above 15 take more than one byte and fall through to the generic
				// path below.
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						// The varint is read as unsigned and then cast, so a ten-byte encoding of
						// ulong max comes back as -1.
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.ItemList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						if (instance.BuildingTask == null)
							instance.BuildingTask = global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
						continue;
					case 48:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						// The cast keeps only the low 32 bits. This restores a negative int that
						// was written sign-extended to 64 bits.
						instance.SlotRestrictionWodIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
				
				}

				// For an unmatched byte, ReadKey completes the key, which may span several bytes.
				// SkipKey then consumes the payload according to its wire type, so parsing resumes
				// at the next key.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Protobuf never uses field number 0, so seeing it signals a corrupt or misaligned
				// stream.
				if (field == 0u)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}

		public static ConstructionTimeSkipResponse DeserializeLengthDelimited(Stream stream, ConstructionTimeSkipResponse instance)
		{
			if (instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if (instance.ItemList == null)
				instance.ItemList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.SlotRestrictionWodIds == null)
				instance.SlotRestrictionWodIds = new List<int>();
			
			// The limit becomes the absolute stream position where this message ends. For example,
			// a prefix of 12 read with Position then at 40 gives a limit of 52. The stream must
			// support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message. Going past it means a nested read
				// overran the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Inside the declared length, reaching the end of the stream means the data was
				// truncated. In the unbounded loop, by contrast, the end of the stream is the
				// normal stop.
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.ItemList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						if (instance.BuildingTask == null)
							instance.BuildingTask = global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
						continue;
					case 48:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.SlotRestrictionWodIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
				
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0u)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}

		/// <summary>
		/// Works like the length-delimited loop, except the byte count comes from the caller
		/// instead of from a prefix in the stream.
		/// </summary>
		public static ConstructionTimeSkipResponse DeserializeLength(Stream stream, int length, ConstructionTimeSkipResponse instance)
		{
			if (instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if (instance.ItemList == null)
				instance.ItemList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.SlotRestrictionWodIds == null)
				instance.SlotRestrictionWodIds = new List<int>();
				
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 16:
						instance.BaseId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 26:
						instance.StatList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.ItemList.Add(global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 42:
						if (instance.BuildingTask == null)
							instance.BuildingTask = global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.DeserializeLengthDelimited(stream, instance.BuildingTask);
						continue;
					case 48:
						instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
						continue;
					case 56:
						instance.SlotRestrictionWodIds.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
				
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0u)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
				continue;
			}
			return instance;
		}

		public byte[] ToBytes()
		{
			return ConstructionTimeSkipResponse.SerializeToBytes(this);
		}

		/// <summary>
		/// Writes fields 1 to 7 in order with no length prefix. Null members are left out, while
		/// BaseId and TaskId are always written.
		/// </summary>
		public static void Serialize(Stream stream, ConstructionTimeSkipResponse instance)
		{
			// The scratch stream is shared through ProtocolParser.Stack. It is pushed back at the
			// end so other serializers can reuse it.
			MemoryStream msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
        		
				stream.WriteByte(10);
				// The buffer is reused, so it must be cleared before each nested message. Leftover
				// bytes would otherwise be counted in the length.
				msField.SetLength(0L);
				ErrorMessage.Serialize(msField, instance.Error);
        		// A nested message needs its byte count written before its body. So the body goes
        		// to the scratch buffer first, and its length is emitted as a varint.
        		uint msFieldLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msFieldLength);
        		
				msField.WriteTo(stream);
			}
			stream.WriteByte(16);
			// A negative id is cast to a huge ulong and takes ten varint bytes. A value of 300
			// becomes key 16 followed by the bytes 0xAC 0x02.
			ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			if (instance.StatList != null)
			{
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Stat i in instance.StatList)
				{
        		
					stream.WriteByte(26);
					msField.SetLength(0L);
					global::Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msField, i);
        		uint msFieldLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, msFieldLength);
        		
					msField.WriteTo(stream);
				}
			}
			if (instance.ItemList != null)
			{
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity i in instance.ItemList)
				{
        		
					stream.WriteByte(34);
					msField.SetLength(0L);
					global::Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
        		uint msFieldLength = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, msFieldLength);
        		
					msField.WriteTo(stream);
				}
			}
			if (instance.BuildingTask != null)
			{
        		
				stream.WriteByte(42);
				msField.SetLength(0L);
				global::Com.Elroria.Millennium.Protobuf.Building.BuildingTask.Serialize(msField, instance.BuildingTask);
        		uint msFieldLength = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msFieldLength);
        		
				msField.WriteTo(stream);
			}
			stream.WriteByte(48);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
			if(instance.SlotRestrictionWodIds != null)
			{
				foreach(int item in instance.SlotRestrictionWodIds)
				{
					// Each element gets its own key byte. For example, the list [3, 5] is written
					// as 56, 3, 56, 5.
					stream.WriteByte(56);
					ProtocolParser.WriteUInt64(stream, (ulong)item);
				}
			}
			ProtocolParser.Stack.Push(msField);
		}

		/// <summary>
		/// Serializes into a temporary MemoryStream and returns a copy of its contents.
		/// </summary>
		public static byte[] SerializeToBytes(ConstructionTimeSkipResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				ConstructionTimeSkipResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, ConstructionTimeSkipResponse instance)
		{
			// The whole message is serialized first because its length must be known before the
			// prefix. A 5-byte body is written as 0x05 followed by the five bytes.
			byte[] buffer = ConstructionTimeSkipResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
}
