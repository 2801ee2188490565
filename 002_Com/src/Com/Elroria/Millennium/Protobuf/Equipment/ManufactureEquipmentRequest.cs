/*
 * Carries a manufacturing request made of one int identifier, a repeated list of int material
 * identifiers and a boolean flag, and converts it to and from the protocol buffer wire format. All
 * three fields are varints, so no nested buffering is needed: Serialize writes each key byte
 * followed directly by its value. The creating Deserialize overloads delegate to the overloads
 * that fill a given instance. Those first make sure the material list exists and then append to
 * it. SerializeToBytes and SerializeLengthDelimited build on Serialize.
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
	public class ManufactureEquipmentRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		#region Instance
		
		/// <summary>
		/// Field 1 under key byte 8, written on every call, even when it is zero.
		/// </summary>
		public int EquipmentLevelWodId;
		/// <summary>
		/// Field 2 under key byte 16, sent as one key-value pair per element rather than as a
		/// single packed block.
		/// </summary>
		public List<int> MaterialIdList;
		/// <summary>
		/// Field 3 under key byte 24, written on every call, including when it is false.
		/// </summary>
		public bool InstantManufacturing;
		
		#endregion
		
		#region Implementation of SilentOrbit.ProtocolBuffers.IProtoBuf
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			// Decodes into this object. MaterialIdList entries are appended after any already
			// present, so reusing an object without clearing the list accumulates ids.
			return Deserialize(buffer, this);
		}
		
		public static ManufactureEquipmentRequest Deserialize(Stream stream)
		{
			var instance = new ManufactureEquipmentRequest();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ManufactureEquipmentRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new ManufactureEquipmentRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ManufactureEquipmentRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new ManufactureEquipmentRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static ManufactureEquipmentRequest Deserialize(byte[] buffer)
		{
			var instance = new ManufactureEquipmentRequest();
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ManufactureEquipmentRequest Deserialize(byte[] buffer, ManufactureEquipmentRequest instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ManufactureEquipmentRequest Deserialize(Stream stream, ManufactureEquipmentRequest instance)
		{
			if(instance.MaterialIdList == null)
				instance.MaterialIdList = new List<int>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				switch (keyByte)
				{
					case 8:
						
						// Values arrive as 64-bit varints, and the cast keeps the low 32 bits. A
						// negative id, written as a sign-extended ten-byte varint, therefore comes
						// back unchanged; for example, -1 round-trips.
						instance.EquipmentLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						// Each key 16 adds one id, in order. Ids 7, 7, 9 give a list of three with
						// the duplicate kept. A packed list would arrive under key 18, which has
						// no case here, so the default branch would skip it.
						instance.MaterialIdList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						
						instance.InstantManufacturing = ProtocolParser.ReadBool(stream);
						continue;
					default:
						// Other keys, including multi-byte ones, are read in full. Field 0 aborts
						// decoding; any other unknown field is skipped by its wire type.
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
		
		public static ManufactureEquipmentRequest DeserializeLengthDelimited(Stream stream, ManufactureEquipmentRequest instance)
		{
			if(instance.MaterialIdList == null)
				instance.MaterialIdList = new List<int>();
			// The prefix gives the body length. Reading stops exactly at the limit, or throws if a
			// field runs past it.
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
				// Hitting end of data before the limit throws, because the body was shorter than
				// its prefix declared.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						
						instance.EquipmentLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.MaterialIdList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						
						instance.InstantManufacturing = ProtocolParser.ReadBool(stream);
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
		
		public static ManufactureEquipmentRequest DeserializeLength(Stream stream, int length, ManufactureEquipmentRequest instance)
		{
			if(instance.MaterialIdList == null)
				instance.MaterialIdList = new List<int>();
			// The caller-supplied length replaces the prefix; the loop is otherwise the same.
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
					case 8:
						
						instance.EquipmentLevelWodId = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					case 16:
						instance.MaterialIdList.Add((int)ProtocolParser.ReadUInt64(stream));
						continue;
					case 24:
						
						instance.InstantManufacturing = ProtocolParser.ReadBool(stream);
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
		
		public static void Serialize(Stream stream, ManufactureEquipmentRequest instance)
		{
			// The pooled writer is popped here and pushed back after writing, which keeps the
			// shared stack balanced.
			var msInstanceWriter = ProtocolParser.Stack.Pop();
			
			
			// Worked example: id 3, materials [5, 6] and flag true give 08 03 10 05 10 06 18 01.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.EquipmentLevelWodId);
			// A null list writes no field-2 entries, and decoding such a message yields an empty
			// list.
			if(instance.MaterialIdList != null)
			{
				foreach(var element in instance.MaterialIdList)
				{
					
					stream.WriteByte(16);
					ProtocolParser.WriteUInt64(stream, (ulong)element);
				}
			}
			
			stream.WriteByte(24);
			ProtocolParser.WriteBool(stream, instance.InstantManufacturing);
			ProtocolParser.Stack.Push(msInstanceWriter);
		}
		
		public static byte[] SerializeToBytes(ManufactureEquipmentRequest instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>Helper to prepend message with length</summary>
		public static void SerializeLengthDelimited(Stream stream, ManufactureEquipmentRequest instance)
		{
			// For the eight-byte body in the example above, the output is 08 followed by those
			// eight bytes.
			var data = SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
		
		#endregion
		
	}
	
}
