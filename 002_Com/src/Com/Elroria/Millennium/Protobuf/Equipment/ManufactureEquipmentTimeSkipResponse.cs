/*
 * Encodes and decodes, in protobuf wire format, a reply that carries an optional error, a
 * manufacturing task, an equipment record and two repeated lists of stats and item quantities. The
 * public entry points lead into three readers that share the same key switch. One reads to the end
 * of the stream, one reads a varint length prefix first, and one takes the length from the caller.
 * Nested messages are handed to their own types' DeserializeLengthDelimited, so reading recurses
 * down the message tree. Writing goes through Serialize, which borrows a scratch MemoryStream from
 * ProtocolParser.Stack to measure each nested message before its length prefix.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf;

namespace Com.Elroria.Millennium.Protobuf.Equipment
{
	/// <summary>
	/// Field numbers 1 to 5 map to Error, Task, Equipment, StatList and ItemList. Each is a
	/// length-delimited nested message, so every key byte in the switches below is field &lt;&lt; 3
	/// | 2, giving 10, 18, 26, 34 and 42.
	/// </summary>
	[Serializable]
	public class ManufactureEquipmentTimeSkipResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Error, Task and Equipment stay null when their field is absent from the input, and
		/// Serialize writes nothing for a null one.
		/// </summary>
		public ErrorMessage Error;
		public ManufacturingTask Task;
		public Equipment Equipment;
		/// <summary>
		/// In both lists, each element is its own key-plus-length record on the wire, and the
		/// readers append elements rather than replace the list.
		/// </summary>
		public List<Stat> StatList;
		public List<Quantity> ItemList;
		public ManufactureEquipmentTimeSkipResponse()
		{
		}
		/// <summary>
		/// Decodes into this same instance, so lists that already hold items keep them and gain the
		/// newly read ones.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}
		public static ManufactureEquipmentTimeSkipResponse Deserialize(Stream stream)
		{
			var instance = new ManufactureEquipmentTimeSkipResponse();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte-count prefix before the message, as written by
		/// SerializeLengthDelimited.
		/// </summary>
		public static ManufactureEquipmentTimeSkipResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new ManufactureEquipmentTimeSkipResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ManufactureEquipmentTimeSkipResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new ManufactureEquipmentTimeSkipResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// The end of the array marks the end of the message, because the stream reader stops at
		/// end of stream.
		/// </summary>
		public static ManufactureEquipmentTimeSkipResponse Deserialize(byte[] buffer)
		{
			var instance = new ManufactureEquipmentTimeSkipResponse();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ManufactureEquipmentTimeSkipResponse Deserialize(byte[] buffer, ManufactureEquipmentTimeSkipResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte returns -1, so all remaining bytes are taken as one message.
		/// Use a length-bounded reader when more data follows.
		/// </summary>
		public static ManufactureEquipmentTimeSkipResponse Deserialize(Stream stream, ManufactureEquipmentTimeSkipResponse instance)
		{
			// The lists are created here so the appends below never hit null. After a read they
			// are non-null even when the input had no elements.
			if(instance.StatList == null)
				instance.StatList = new List<Stat>();
			if(instance.ItemList == null)
				instance.ItemList = new List<Quantity>();
			while (true)
			{
				// Only one byte is read because every known key fits in one byte. A longer key
				// falls to the default branch, which reads the rest of the varint.
				int key = stream.ReadByte();
				if(key == -1)
					break;
				switch(key)
				{
					default:
						var CustomKey = ProtocolParser.ReadKey((byte)key, stream);
						// Field 0 is not a valid protobuf field number, so a zero means the stream
						// is misaligned. Any other unknown field is skipped according to its wire
						// type.
						if(CustomKey.Field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, CustomKey);
						continue;
					case 10:
						{
							// When the same field appears again, it is merged into the object
							// already read instead of replacing it.
							if (instance.Error == null)
								instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							else
								ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}
					case 18:
						{
							if (instance.Task == null)
								instance.Task = ManufacturingTask.DeserializeLengthDelimited(stream);
							else
								ManufacturingTask.DeserializeLengthDelimited(stream, instance.Task);
							continue;
						}
					case 26:
						{
							if (instance.Equipment == null)
								instance.Equipment = Equipment.DeserializeLengthDelimited(stream);
							else
								Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
							continue;
						}
					case 34:
						{
							// Each occurrence of key 34 adds one Stat, so three such records yield
							// three entries in input order.
							instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
							continue;
						}
					case 42:
						{
							instance.ItemList.Add(Quantity.DeserializeLengthDelimited(stream));
							continue;
						}
				}
			}
			
			return instance;
		}
		public static ManufactureEquipmentTimeSkipResponse DeserializeLengthDelimited(Stream stream, ManufactureEquipmentTimeSkipResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Stat>();
			if(instance.ItemList == null)
				instance.ItemList = new List<Quantity>();
			// The prefix is a byte count from the position after it. For example, if the stream
			// sits at 41 after reading a prefix of 12, reading stops at 53. The stream must
			// therefore report Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(stream.Position < limit)
			{
				int key = stream.ReadByte();
				// Running out of data inside the declared length is an error here, whereas in the
				// unbounded reader end of stream simply ends the message.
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
					case 10:
						{
							if (instance.Error == null)
								instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							else
								ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}
					case 18:
						{
							if (instance.Task == null)
								instance.Task = ManufacturingTask.DeserializeLengthDelimited(stream);
							else
								ManufacturingTask.DeserializeLengthDelimited(stream, instance.Task);
							continue;
						}
					case 26:
						{
							if (instance.Equipment == null)
								instance.Equipment = Equipment.DeserializeLengthDelimited(stream);
							else
								Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
							continue;
						}
					case 34:
						{
							instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
							continue;
						}
					case 42:
						{
							instance.ItemList.Add(Quantity.DeserializeLengthDelimited(stream));
							continue;
						}
				}
			}
			
			// A nested value that straddles the limit leaves the position past it. That case is
			// reported here rather than passed on with bytes of whatever follows already consumed.
			if(stream.Position != limit)
				throw new ProtocolBufferException("Read past max limit");
			return instance;
		}
		public static ManufactureEquipmentTimeSkipResponse DeserializeLength(Stream stream, int length, ManufactureEquipmentTimeSkipResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Stat>();
			if(instance.ItemList == null)
				instance.ItemList = new List<Quantity>();
			// Same loop as the length-delimited reader, but the byte count comes from the caller
			// and no prefix is consumed.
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
					case 10:
						{
							if (instance.Error == null)
								instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
							else
								ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
							continue;
						}
					case 18:
						{
							if (instance.Task == null)
								instance.Task = ManufacturingTask.DeserializeLengthDelimited(stream);
							else
								ManufacturingTask.DeserializeLengthDelimited(stream, instance.Task);
							continue;
						}
					case 26:
						{
							if (instance.Equipment == null)
								instance.Equipment = Equipment.DeserializeLengthDelimited(stream);
							else
								Equipment.DeserializeLengthDelimited(stream, instance.Equipment);
							continue;
						}
					case 34:
						{
							instance.StatList.Add(Stat.DeserializeLengthDelimited(stream));
							continue;
						}
					case 42:
						{
							instance.ItemList.Add(Quantity.DeserializeLengthDelimited(stream));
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
		/// Fields are written in ascending field-number order. A null nested message, a null list
		/// or an empty list writes nothing.
		/// </summary>
		public static void Serialize(Stream stream, ManufactureEquipmentTimeSkipResponse instance)
		{
			// One pooled scratch stream is reused for every nested field and returned at the end.
			// Nested Serialize calls pop their own buffer, as ManufacturingTask.Serialize does.
			var msField = ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// The nested message is first written to the emptied scratch stream so its length
				// is known before the prefix. For example, an Error that encodes to 7 bytes emits
				// 10, then 7, then those 7 bytes.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint msField_Length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msField_Length);
				msField.WriteTo(stream);
			}
			if (instance.Task != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				ManufacturingTask.Serialize(msField, instance.Task);
				uint msField_Length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msField_Length);
				msField.WriteTo(stream);
			}
			if (instance.Equipment != null)
			{
				stream.WriteByte(26);
				msField.SetLength(0);
				Equipment.Serialize(msField, instance.Equipment);
				uint msField_Length = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, msField_Length);
				msField.WriteTo(stream);
			}
			if(instance.StatList != null)
			{
				foreach(var ib in instance.StatList)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Stat.Serialize(msField, ib);
					uint msField_Length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, msField_Length);
					msField.WriteTo(stream);
				}
			}
			if(instance.ItemList != null)
			{
				foreach(var ib in instance.ItemList)
				{
					stream.WriteByte(42);
					msField.SetLength(0);
					Quantity.Serialize(msField, ib);
					uint msField_Length = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, msField_Length);
					msField.WriteTo(stream);
				}
			}
			
			// Returning the buffer to the pool lets later Serialize calls reuse it instead of
			// allocating.
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ManufactureEquipmentTimeSkipResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Builds the whole message in memory first, because the length prefix must precede the
		/// bytes. It pairs with DeserializeLengthDelimited.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, ManufactureEquipmentTimeSkipResponse instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
