/*
 * Encodes and decodes a task message made of a 64-bit id, a required nested TaskDuration, two int
 * fields and a repeated int list. It uses the same three-reader layout as the other messages,
 * which read from the whole stream, after a length prefix, or for a caller-given length. Scalars
 * are plain varints, and only TaskDuration goes through a length-prefixed nested encoding.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf;

namespace Com.Elroria.Millennium.Protobuf.Equipment
{
	[Serializable]
	public class ManufacturingTask : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// TaskId is read back by reinterpreting the 64-bit varint, so the full long range,
		/// negatives included, round-trips.
		/// </summary>
		public long TaskId;
		/// <summary>
		/// Serialize throws when this is null. The readers leave it null if field 2 never appears.
		/// </summary>
		public TaskDuration TaskDuration; //required
		/// <summary>
		/// The int fields are written through ulong casts, so a negative value sign-extends to a
		/// 10-byte varint. Reading casts back to int. For example, Quality -1 is 0xFFFFFFFFFFFFFFFF
		/// on the wire and -1 again after decoding.
		/// </summary>
		public int EquipmentLevelWodId;
		public int Quality;
		/// <summary>
		/// This is an unpacked repeated field: each value gets its own key byte 40. Packed input
		/// under key 42 matches no case and is skipped by the default branch, leaving the list
		/// unchanged.
		/// </summary>
		public List<int> InputMaterials;
		public ManufacturingTask()
		{
		}
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static ManufacturingTask Deserialize(Stream stream)
		{
			var instance = new ManufacturingTask();
			Deserialize(stream, instance);
			return instance;
		}

		public static ManufacturingTask DeserializeLengthDelimited(Stream stream)
		{
			var instance = new ManufacturingTask();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ManufacturingTask DeserializeLength(Stream stream, int length)
		{
			var instance = new ManufacturingTask();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ManufacturingTask Deserialize(byte[] buffer)
		{
			var instance = new ManufacturingTask();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ManufacturingTask Deserialize(byte[] buffer, ManufacturingTask instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Scalars are overwritten by each occurrence, so the last value in the stream wins, while
		/// InputMaterials appends.
		/// </summary>
		public static ManufacturingTask Deserialize(Stream stream, ManufacturingTask instance)
		{
			if(instance.InputMaterials == null)
				instance.InputMaterials = new List<int>();
			while (true)
			{
				int key = stream.ReadByte();
				if(key == -1)
					break;
				switch(key)
				{
					default:
						var CustomKey = ProtocolParser.ReadKey((byte)key, stream);
						if(CustomKey.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, CustomKey);
						continue;
					// Key 8 is field 1 with varint wire type. Keys 24, 32 and 40 are fields 3 to
					// 5, and key 18 is field 2, length-delimited.
					case 8:
						{
							instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 18:
						{
							// If field 2 appears more than once, the later data merges into the
							// existing TaskDuration.
							if (instance.TaskDuration == null)
								instance.TaskDuration = TaskDuration.DeserializeLengthDelimited(stream);
							else
								TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
							continue;
						}
					case 24:
						{
							instance.EquipmentLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 32:
						{
							instance.Quality = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 40:
						{
							instance.InputMaterials.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						}
				}
			}
			
			return instance;
		}
		public static ManufacturingTask DeserializeLengthDelimited(Stream stream, ManufacturingTask instance)
		{
			if(instance.InputMaterials == null)
				instance.InputMaterials = new List<int>();
			// Bounding the read by the prefix keeps the fields that follow in the enclosing
			// message unread. ManufactureEquipmentTimeSkipResponse reads its Task through this
			// method.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int key = stream.ReadByte();
				if(key == -1)
					throw new System.IO.EndOfStreamException();
				switch(key)
				{
					default:
						var CustomKey = ProtocolParser.ReadKey((byte)key, stream);
						if(CustomKey.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, CustomKey);
						continue;
					case 8:
						{
							instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 18:
						{
							if (instance.TaskDuration == null)
								instance.TaskDuration = TaskDuration.DeserializeLengthDelimited(stream);
							else
								TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
							continue;
						}
					case 24:
						{
							instance.EquipmentLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 32:
						{
							instance.Quality = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 40:
						{
							instance.InputMaterials.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						}
				}
			}
			
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static ManufacturingTask DeserializeLength(Stream stream, int length, ManufacturingTask instance)
		{
			if(instance.InputMaterials == null)
				instance.InputMaterials = new List<int>();
			long limit = stream.Position + length;
			while(stream.Position < limit)
			{
				int key = stream.ReadByte();
				if(key == -1)
					throw new System.IO.EndOfStreamException();
				switch(key)
				{
					default:
						var CustomKey = ProtocolParser.ReadKey((byte)key, stream);
						if(CustomKey.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, CustomKey);
						continue;
					case 8:
						{
							instance.TaskId = (long)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 18:
						{
							if (instance.TaskDuration == null)
								instance.TaskDuration = TaskDuration.DeserializeLengthDelimited(stream);
							else
								TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
							continue;
						}
					case 24:
						{
							instance.EquipmentLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 32:
						{
							instance.Quality = (int)ProtocolParser.ReadUInt64(stream);
							continue;
						}
					case 40:
						{
							instance.InputMaterials.Add((int)ProtocolParser.ReadUInt64(stream));
							continue;
						}
				}
			}
			
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		/// <summary>
		/// TaskId, EquipmentLevelWodId and Quality are always written, even when zero. A default
		/// task therefore still emits keys 8, 24 and 32, each followed by a single zero byte.
		/// </summary>
		public static void Serialize(Stream stream, ManufacturingTask instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.TaskId);
			if (instance.TaskDuration == null)
				throw new ProtocolBufferException("TaskDuration is required by the proto specification.");
			stream.WriteByte(18);
			// The scratch stream is cleared and used only for this one nested field.
			msField.SetLength(0);
			TaskDuration.Serialize(msField, instance.TaskDuration);
			uint msField_Length = (uint)msField.Length;
			ProtocolParser.WriteUInt32(stream, msField_Length);
			msField.WriteTo(stream);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.EquipmentLevelWodId);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Quality);
			if(instance.InputMaterials != null)
			{
				// Each element is written as key 40 followed by its varint, so a list of [3, 5]
				// adds the bytes 40, 3, 40, 5.
				foreach(var ib in instance.InputMaterials)
				{
					stream.WriteByte(40);
					ProtocolParser.WriteUInt64(stream, (ulong)ib);
				}
			}
			
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ManufacturingTask instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The length prefix counts only the message bytes, not the prefix itself.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ManufacturingTask instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
