/*
 * Carries an optional error message and two repeated lists of nested Stat and Quantity messages,
 * and converts them to and from the protocol buffer wire format. Each nested value travels as a
 * length-delimited field. Reading hands the stream to the nested type's
 * DeserializeLengthDelimited. Writing serializes the value into a pooled scratch stream to learn
 * its size, then copies it out behind a varint length prefix. The creating overloads build a fresh
 * instance and delegate to the filling overloads, which first make sure both lists exist.
 */
#pragma warning disable CS0162
#pragma warning disable CS0219
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Equipment
{
	[global::System.Serializable]
	public class ManufactureEquipmentCancelResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		#region Instance
		
		/// <summary>
		/// Field 1. It stays null when absent from the input and is left out of the output when
		/// null.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated; each element is its own length-delimited record under key byte 18.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Stat> StatList;
		/// <summary>
		/// Field 3, repeated, under key byte 26, and encoded the same way as StatList.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> MaterialList;
		
		#endregion
		
		#region Implementation of SilentOrbit.ProtocolBuffers.IProtoBuf
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// The lists are only created when null and are then appended to. Calling this on an
			// object that already holds entries therefore adds the decoded entries after them
			// instead of replacing them.
			return Deserialize(buffer, this);
		}
		
		public static ManufactureEquipmentCancelResponse Deserialize(Stream stream)
		{
			var instance = new ManufactureEquipmentCancelResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new ManufactureEquipmentCancelResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new ManufactureEquipmentCancelResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse Deserialize(byte[] buffer)
		{
			var instance = new ManufactureEquipmentCancelResponse();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse Deserialize(byte[] buffer, ManufactureEquipmentCancelResponse instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse Deserialize(Stream stream, ManufactureEquipmentCancelResponse instance)
		{
			// Both lists are created before reading, so a message with no stats or materials still
			// leaves empty lists, not null.
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				switch (keyByte)
				{
					// Key 10 is (1 << 3) | 2, meaning field 1, length-delimited. When Error
					// already exists, the new bytes are merged into it, so fields from an earlier
					// occurrence stay unless they are overwritten.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						// Each occurrence of key 18 appends one Stat. Three stat records in the
						// input give three list entries, in input order.
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Unknown keys are decoded in full and skipped by their wire type. Field 0
						// cannot be valid and stops decoding with an exception.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse DeserializeLengthDelimited(Stream stream, ManufactureEquipmentCancelResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The prefix length bounds this message inside an enclosing stream. A nested read that
			// overruns the limit is caught by the Position check.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				// End of data before the limit is a truncated message and throws here, whereas
				// Deserialize(Stream) treats end of data as a normal stop.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static ManufactureEquipmentCancelResponse DeserializeLength(Stream stream, int length, ManufactureEquipmentCancelResponse instance)
		{
			if(instance.StatList == null)
				instance.StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			// The length comes from the caller rather than from a prefix; otherwise this is
			// identical to DeserializeLengthDelimited.
			long limit = stream.Position + length;
			while(true)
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
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.StatList.Add(Com.Elroria.Millennium.Protobuf.Commons.Stat.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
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
		
		public static void Serialize(Stream stream, ManufactureEquipmentCancelResponse instance)
		{
			// The pooled MemoryStream serves as the scratch buffer for every nested message in
			// this call and goes back to the pool at the end.
			var msInstanceWriter = ProtocolParser.Stack.Pop();
			
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing the scratch buffer before each nested message keeps earlier bytes out
				// of the count. Without it, the second element's length and bytes would also
				// include the first element's.
				msInstanceWriter.SetLength(0);
				ErrorMessage.Serialize(msInstanceWriter, instance.Error);
				// Worked example: an Error whose body serializes to 4 bytes produces 0A 04
				// followed by those 4 bytes.
				var instanceKeyLength = (uint)msInstanceWriter.Length;
				ProtocolParser.WriteUInt32(stream, instanceKeyLength);
				// MemoryStream.WriteTo copies the buffer's entire contents to the output, whatever
				// its current Position is.
				msInstanceWriter.WriteTo(stream);
			}
			// A null list writes nothing, and so does an empty list. Both read back as an empty
			// list.
			if(instance.StatList != null)
			{
				foreach (var elem in instance.StatList)
				{
					stream.WriteByte(18);
					msInstanceWriter.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Stat.Serialize(msInstanceWriter, elem);
					var valueKeyLength = (uint)msInstanceWriter.Length;
					ProtocolParser.WriteUInt32(stream, valueKeyLength);
					msInstanceWriter.WriteTo(stream);
				}
			}
			// Materials are written after stats, so the field numbers appear in ascending order:
			// 1, 2, 3.
			if(instance.MaterialList != null)
			{
				foreach (var elem in instance.MaterialList)
				{
					stream.WriteByte(26);
					msInstanceWriter.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msInstanceWriter, elem);
					var valueKeyLength = (uint)msInstanceWriter.Length;
					ProtocolParser.WriteUInt32(stream, valueKeyLength);
					msInstanceWriter.WriteTo(stream);
				}
			}
			ProtocolParser.Stack.Push(msInstanceWriter);
		}
		
		public static byte[] SerializeToBytes(ManufactureEquipmentCancelResponse instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>Helper to prepend message with length</summary>
		public static void SerializeLengthDelimited(Stream stream, ManufactureEquipmentCancelResponse instance)
		{
			// The whole message is built in memory first, because its length must come before it
			// on the wire.
			var data = SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		#endregion
		
	}
	
}
