/*
 * Reads and writes a hospital task message in protocol buffer wire format. It holds an id (field
 * 1, varint), repeated unit quantities (field 2, length-delimited), a required task duration
 * (field 3, length-delimited) and a help flag (field 4, varint). Every Deserialize path first
 * ensures UnitsList exists and then feeds key bytes through ReadKnownField, skipping unknown
 * fields. Serialize writes the fields in field order, measuring each nested message in a scratch
 * buffer from ProtocolParser.Stack before writing its length.
 */
using SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Military
{
	[Serializable]
	public class HospitalsTask : IProtoBuf
	{
		public long Id;

		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> UnitsList;

		public TaskDuration TaskDuration;

		public bool CanRequestHelp;

		public HospitalsTask()
		{
		}

		/// <summary>
		/// Deserializes into this instance, so units in the buffer are appended to those already in
		/// UnitsList.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return HospitalsTask.Deserialize(buffer, this);
		}

		public static HospitalsTask Deserialize(Stream stream)
		{
			HospitalsTask instance = new HospitalsTask();
			HospitalsTask.Deserialize(stream, instance);
			return instance;
		}

		public static HospitalsTask DeserializeLengthDelimited(Stream stream)
		{
			HospitalsTask instance = new HospitalsTask();
			HospitalsTask.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static HospitalsTask DeserializeLength(Stream stream, int length)
		{
			HospitalsTask instance = new HospitalsTask();
			HospitalsTask.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static HospitalsTask Deserialize(byte[] buffer)
		{
			HospitalsTask instance = new HospitalsTask();
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HospitalsTask.Deserialize((Stream)memoryStream, instance);
			}
			return instance;
		}

		public static HospitalsTask Deserialize(byte[] buffer, HospitalsTask instance)
		{
			using (MemoryStream memoryStream = new MemoryStream(buffer))
			{
				HospitalsTask.Deserialize((Stream)memoryStream, instance);
			}
			return instance;
		}

		public static HospitalsTask Deserialize(Stream stream, HospitalsTask instance)
		{
			// The list must exist before reading because case 18 adds to it without a null check;
			// an existing list is kept, not cleared.
			HospitalsTask.EnsureUnitsList(instance);
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				if (!HospitalsTask.ReadKnownField(keyByte, stream, instance))
				{
					HospitalsTask.SkipUnknownField(keyByte, stream);
				}
			}
			return instance;
		}

		public static HospitalsTask DeserializeLengthDelimited(Stream stream, HospitalsTask instance)
		{
			HospitalsTask.EnsureUnitsList(instance);
			// The limit is the body length plus the position just after the prefix. For example, a
			// prefix of 12 read at offset 3 leaves the position at 4 and sets the limit to 16.
			long limit = (long)((ulong)ProtocolParser.ReadUInt32(stream));
			limit += stream.Position;
			return HospitalsTask.ReadUntil(stream, limit, instance);
		}

		public static HospitalsTask DeserializeLength(Stream stream, int length, HospitalsTask instance)
		{
			HospitalsTask.EnsureUnitsList(instance);
			long limit = stream.Position + (long)length;
			return HospitalsTask.ReadUntil(stream, limit, instance);
		}

		public byte[] ToBytes()
		{
			return HospitalsTask.SerializeToBytes(this);
		}

		public static void Serialize(Stream stream, HospitalsTask instance)
		{
			MemoryStream buffer = ProtocolParser.Stack.Pop();
			// Id and CanRequestHelp are written on every call, even when they are zero or false.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.Id);
			if (instance.UnitsList != null)
			{
				// Each unit becomes its own field-2 entry with its own length prefix, and a null
				// or empty list writes nothing.
				foreach (Com.Elroria.Millennium.Protobuf.Commons.Quantity unit in instance.UnitsList)
				{
					stream.WriteByte(18);
					buffer.SetLength(0L);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(buffer, unit);
					ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
					buffer.WriteTo(stream);
				}
			}
			// The duration is required, so a null value raises an exception instead of producing a
			// message without it.
			if (instance.TaskDuration == null)
			{
				throw new ProtocolBufferException("TaskDuration is required by the proto specification.");
			}
			stream.WriteByte(26);
			buffer.SetLength(0L);
			Com.Elroria.Millennium.Protobuf.TaskDuration.Serialize(buffer, instance.TaskDuration);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			buffer.WriteTo(stream);
			stream.WriteByte(32);
			ProtocolParser.WriteBool(stream, instance.CanRequestHelp);
			ProtocolParser.Stack.Push(buffer);
		}

		public static byte[] SerializeToBytes(HospitalsTask instance)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				HospitalsTask.Serialize(memoryStream, instance);
				return memoryStream.ToArray();
			}
		}

		public static void SerializeLengthDelimited(Stream stream, HospitalsTask instance)
		{
			byte[] bytes = HospitalsTask.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}

		private static void EnsureUnitsList(HospitalsTask instance)
		{
			if (instance.UnitsList == null)
			{
				instance.UnitsList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			}
		}

		private static HospitalsTask ReadUntil(Stream stream, long limit, HospitalsTask instance)
		{
			while (true)
			{
				// Landing exactly on the limit ends the message; overshooting means a nested field
				// ran past the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new ProtocolBufferException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					// Running out of data before the limit is an error because the prefix promised
					// more bytes.
					throw new EndOfStreamException();
				}
				if (!HospitalsTask.ReadKnownField(keyByte, stream, instance))
				{
					HospitalsTask.SkipUnknownField(keyByte, stream);
				}
			}
			return instance;
		}

		private static bool ReadKnownField(int keyByte, Stream stream, HospitalsTask instance)
		{
			// Keys are (field << 3) | wire type: 8 is field 1 varint, 18 is field 2
			// length-delimited, 26 is field 3 length-delimited and 32 is field 4 varint.
			// Multi-byte keys fall to the default branch.
			switch (keyByte)
			{
			case 8:
				// Reading as unsigned and casting back lets a negative Id round-trip through two's
				// complement.
				instance.Id = (long)ProtocolParser.ReadUInt64(stream);
				return true;
			case 18:
				instance.UnitsList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
				return true;
			case 26:
				// A repeated duration field merges into the object already present rather than
				// replacing it.
				if (instance.TaskDuration == null)
				{
					instance.TaskDuration = Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream);
				}
				else
				{
					Com.Elroria.Millennium.Protobuf.TaskDuration.DeserializeLengthDelimited(stream, instance.TaskDuration);
				}
				return true;
			case 32:
				instance.CanRequestHelp = ProtocolParser.ReadBool(stream);
				return true;
			default:
				return false;
			}
		}

		private static void SkipUnknownField(int keyByte, Stream stream)
		{
			// ReadKey continues from the already-consumed first byte, so a multi-byte key is
			// decoded before SkipKey discards its value by wire type.
			Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
			if (key.Field == 0u)
			{
				throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
			}
			ProtocolParser.SkipKey(stream, key);
		}
	}
}
