/*
 * Encodes a PlayerInventoryQueryResponse field by field in field-number order, writing each nested
 * message as a key byte, a varint length, then the body. Because the length must come before the
 * body, each nested message is first written into a MemoryStream taken from ProtocolParser.Stack,
 * measured, then copied out. That buffer is pushed back at the end. Null fields and null lists are
 * left out of the output.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	public partial class PlayerInventoryQueryResponse
	{
		
		public byte[] ToBytes()
		{
			return PlayerInventoryQueryResponse.SerializeToBytes(this);
		}
		
		public static void Serialize(Stream stream, PlayerInventoryQueryResponse instance)
		{
			var msField = ProtocolParser.Stack.Pop();

			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Clears the previous field's bytes so the measured length covers only this
				// message.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				uint Errorlen = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, Errorlen);
				msField.WriteTo(stream);
			}
			if(instance.ConsumableList != null)
			{
				// Each element gets its own key and length, so the output is a repeated, unpacked
				// field. An empty list writes nothing.
				foreach(var instanceField in instance.ConsumableList)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instanceField);
					// Example: a Quantity that serializes to 4 bytes produces 18, then the varint
					// 4, then those 4 bytes.
					uint ConsumableListlen = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, ConsumableListlen);
					msField.WriteTo(stream);
				}
			}
			if(instance.MaterialList != null)
			{
				foreach(var instanceField in instance.MaterialList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, instanceField);
					uint MaterialListlen = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, MaterialListlen);
					msField.WriteTo(stream);
				}
			}
			if(instance.EquipmentList != null)
			{
				foreach(var instanceField in instance.EquipmentList)
				{
					stream.WriteByte(34);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Equipment.Equipment.Serialize(msField, instanceField);
					uint EquipmentListlen = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, EquipmentListlen);
					msField.WriteTo(stream);
				}
			}
			if(instance.ManufacturingTask != null)
			{
				stream.WriteByte(42);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.Serialize(msField, instance.ManufacturingTask);
				uint ManufacturingTasklen = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, ManufacturingTasklen);
				msField.WriteTo(stream);
			}
			ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(PlayerInventoryQueryResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				PlayerInventoryQueryResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(Stream stream, PlayerInventoryQueryResponse instance)
		{
			// The whole body is built first so its exact byte count can be written as the prefix
			// that DeserializeLengthDelimited reads.
			byte[] protoBytes = PlayerInventoryQueryResponse.SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)protoBytes.Length);
			stream.Write(protoBytes, 0, protoBytes.Length);
		}
	}
}
