/*
 * Converts a crate-opening result between objects and protobuf bytes: an optional error, the
 * equipment awarded and the remaining consumable inventory. Every reader fills a caller-supplied
 * instance and differs only in where it stops: at end of stream, at a varint length prefix read
 * from the stream, or at a length the caller passes. Serialize writes each nested message into a
 * pooled scratch stream taken from ProtocolParser.Stack so its byte length is known before the
 * length prefix. That scratch stream must be pushed back before returning. SerializeToBytes and
 * SerializeLengthDelimited build on Serialize.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Materials
{
	[global::System.Serializable]
	public class ConsumeEquipmentCrateResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1, wire type 2. It is written only when non-null; if it appears more than once on
		/// input, later copies merge into the same object instead of replacing it.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated; each occurrence on the wire adds one element, in wire order.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment> AwardedEquipment;
		/// <summary>
		/// Field 3, repeated, decoded the same way as field 2.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableInventory;
		
		/// <summary>
		/// Decodes into this object and returns it, so lists that already hold items grow rather
		/// than being replaced.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return ConsumeEquipmentCrateResponse.Deserialize(buffer, this);
		}
		public static ConsumeEquipmentCrateResponse Deserialize(global::System.IO.Stream stream)
		{
			ConsumeEquipmentCrateResponse instance = new ConsumeEquipmentCrateResponse();
			ConsumeEquipmentCrateResponse.Deserialize(stream, instance);
			return instance;
		}

		public static ConsumeEquipmentCrateResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ConsumeEquipmentCrateResponse instance = new ConsumeEquipmentCrateResponse();
			ConsumeEquipmentCrateResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ConsumeEquipmentCrateResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			ConsumeEquipmentCrateResponse instance = new ConsumeEquipmentCrateResponse();
			ConsumeEquipmentCrateResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ConsumeEquipmentCrateResponse Deserialize(byte[] buffer)
		{
			ConsumeEquipmentCrateResponse instance = new ConsumeEquipmentCrateResponse();
			using (var ms = new MemoryStream(buffer))
				ConsumeEquipmentCrateResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills the given instance from a whole buffer; an empty array yields the instance
		/// unchanged apart from lists created where null.
		/// </summary>
		public static ConsumeEquipmentCrateResponse Deserialize(byte[] buffer, ConsumeEquipmentCrateResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				ConsumeEquipmentCrateResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until ReadByte reports end of stream, so the message must be the last thing
		/// in the stream.
		/// </summary>
		public static ConsumeEquipmentCrateResponse Deserialize(global::System.IO.Stream stream, ConsumeEquipmentCrateResponse instance)
		{
			// Lists are created before reading, so a decoded message never has null lists even
			// when the field is absent; existing lists are kept and appended to.
			if(instance.AwardedEquipment == null)
				instance.AwardedEquipment = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
			if(instance.ConsumableInventory == null)
				instance.ConsumableInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				// Keys for fields 1 to 15 fit in one byte, so the three known fields can be
				// matched on a single byte.
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						return instance;
					// 10 is (1 << 3) | 2, field 1 with length-delimited wire type; likewise 18 is
					// field 2 and 26 is field 3.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.AwardedEquipment.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.ConsumableInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Any other byte is the start of a varint key, possibly multi-byte; an
						// unknown field, e.g. byte 32 (field 4, varint), is read and skipped so
						// newer senders stay readable.
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						// A key whose field number is 0 cannot occur in valid data and means the
						// stream is misaligned.
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		/// <summary>
		/// Expects a varint byte count first, then reads fields only up to that many bytes, leaving
		/// the stream positioned right after the message.
		/// </summary>
		public static ConsumeEquipmentCrateResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ConsumeEquipmentCrateResponse instance)
		{
			if(instance.AwardedEquipment == null)
				instance.AwardedEquipment = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
			if(instance.ConsumableInventory == null)
				instance.ConsumableInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long length = ProtocolParser.ReadUInt32(stream);
			// Example: position 10 and a prefix of 25 give limit 35; reading stops once the
			// position reaches 35.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Landing exactly on the limit is success; passing it means a field's content
					// ran over the declared message size.
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch (field)
				{
					// Unlike the whole-stream reader, running out of data before the limit is an
					// error here.
					case -1: throw new EndOfStreamException();
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.AwardedEquipment.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.ConsumableInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		
		/// <summary>
		/// Same as the prefixed reader, but the caller supplies the byte count, so nothing is read
		/// before the fields.
		/// </summary>
		public static ConsumeEquipmentCrateResponse DeserializeLength(global::System.IO.Stream stream, int length, ConsumeEquipmentCrateResponse instance)
		{
			if(instance.AwardedEquipment == null)
				instance.AwardedEquipment = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
			if(instance.ConsumableInventory == null)
				instance.ConsumableInventory = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch (field)
				{
					case -1: throw new EndOfStreamException();
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.AwardedEquipment.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.ConsumableInventory.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}
		public byte[] ToBytes() => ConsumeEquipmentCrateResponse.SerializeToBytes(this);

		
		/// <summary>
		/// Writes fields in number order: Error, then every equipment entry, then every inventory
		/// entry; null fields and empty lists write nothing.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ConsumeEquipmentCrateResponse instance)
		{
			// A pooled scratch stream holds each nested message so its length can be written
			// before its bytes.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// The scratch stream is reset before each nested message so bytes from the
				// previous one are not written again.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// Example: a 7-byte error message is written as 10, 7, then those 7 bytes.
				var bytes = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, bytes);
				msField.WriteTo(stream);
			}
			if(instance.AwardedEquipment != null)
			{
				foreach(var i in instance.AwardedEquipment)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Equipment.Equipment.Serialize(msField, i);
					var bytes = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, bytes);
					msField.WriteTo(stream);
				}
			}
			if(instance.ConsumableInventory != null)
			{
				foreach(var i in instance.ConsumableInventory)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					var bytes = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, bytes);
					msField.WriteTo(stream);
				}
			}
			// Returns the scratch stream to the pool for later Serialize calls.
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ConsumeEquipmentCrateResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				ConsumeEquipmentCrateResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to an array first to learn its size; e.g. a 300-byte body is preceded by the
		/// two-byte varint 0xAC 0x02.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConsumeEquipmentCrateResponse instance)
		{
			var data = ConsumeEquipmentCrateResponse.SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
