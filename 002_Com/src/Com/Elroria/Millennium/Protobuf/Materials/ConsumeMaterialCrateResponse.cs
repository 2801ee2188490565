/*
 * Converts a material-crate result between objects and protobuf bytes: an optional error, the list
 * of awarded material quantities and the list of remaining consumable quantities. Every reader
 * fills a caller-supplied instance and differs only in where it stops: end of stream, a varint
 * length prefix, or a caller-given length. Repeated fields append, so decoding into a populated
 * instance grows its lists. Serialize writes each nested message into a pooled scratch stream from
 * ProtocolParser.Stack to learn its length, and pushes that stream back when done.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Com.Elroria.Millennium.Protobuf.Materials
{
	[global::System.Serializable]
	public class ConsumeMaterialCrateResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1. It is written only when non-null; repeated copies on input merge into one
		/// object.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, repeated: one element per occurrence, in wire order.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> AwardedMaterialList;
		/// <summary>
		/// Field 3, repeated, handled the same way as field 2.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableInventoryList;
		
		/// <summary>
		/// Decodes into this object and returns it; existing list items are kept and new ones
		/// appended.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return ConsumeMaterialCrateResponse.Deserialize(buffer, this);
		}
		public static ConsumeMaterialCrateResponse Deserialize(global::System.IO.Stream stream)
		{
			ConsumeMaterialCrateResponse instance = new ConsumeMaterialCrateResponse();
			ConsumeMaterialCrateResponse.Deserialize(stream, instance);
			return instance;
		}

		public static ConsumeMaterialCrateResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ConsumeMaterialCrateResponse instance = new ConsumeMaterialCrateResponse();
			ConsumeMaterialCrateResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ConsumeMaterialCrateResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			ConsumeMaterialCrateResponse instance = new ConsumeMaterialCrateResponse();
			ConsumeMaterialCrateResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ConsumeMaterialCrateResponse Deserialize(byte[] buffer)
		{
			ConsumeMaterialCrateResponse instance = new ConsumeMaterialCrateResponse();
			using (var ms = new MemoryStream(buffer))
				ConsumeMaterialCrateResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills the given instance from a whole buffer; an empty array only creates any null
		/// lists.
		/// </summary>
		public static ConsumeMaterialCrateResponse Deserialize(byte[] buffer, ConsumeMaterialCrateResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				ConsumeMaterialCrateResponse.Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until end of stream, so this suits a buffer that holds just one message.
		/// </summary>
		public static ConsumeMaterialCrateResponse Deserialize(global::System.IO.Stream stream, ConsumeMaterialCrateResponse instance)
		{
			// Lists are created up front, so after any decode they are non-null even if the fields
			// never appeared.
			if(instance.AwardedMaterialList == null)
				instance.AwardedMaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.ConsumableInventoryList == null)
				instance.ConsumableInventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			while (true)
			{
				// Keys for fields below 16 fit in one byte, which is why the known fields are
				// matched on one byte.
				int field = stream.ReadByte();
				switch (field)
				{
					case -1:
						return instance;
					// 10, 18 and 26 are fields 1, 2 and 3 with length-delimited wire type, (field
					// << 3) | 2.
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.AwardedMaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.ConsumableInventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					default:
						// Other bytes begin a varint key; unknown fields are skipped so extra
						// fields from a sender do not stop decoding.
						Key key = ProtocolParser.ReadKey((byte)field, stream);
						uint id = key.Field;
						// Field number 0 is never valid and means the stream is misaligned.
						if(id == 0)
							throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		}

		/// <summary>
		/// Reads a varint byte count first and stops exactly there, so further data after the
		/// message stays unread.
		/// </summary>
		public static ConsumeMaterialCrateResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ConsumeMaterialCrateResponse instance)
		{
			if(instance.AwardedMaterialList == null)
				instance.AwardedMaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.ConsumableInventoryList == null)
				instance.ConsumableInventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			long length = ProtocolParser.ReadUInt32(stream);
			// Example: position 20 and a prefix of 12 give limit 32.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					// Ending exactly at the limit is success; overshooting means a nested field
					// exceeded the declared size.
					if(stream.Position == limit)
						return instance;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch (field)
				{
					// Hitting end of stream inside the declared size is an error here.
					case -1: throw new EndOfStreamException();
					case 10:
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						instance.AwardedMaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.ConsumableInventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
		/// Same as the prefixed reader, but the byte count comes from the caller, not the stream.
		/// </summary>
		public static ConsumeMaterialCrateResponse DeserializeLength(global::System.IO.Stream stream, int length, ConsumeMaterialCrateResponse instance)
		{
			if(instance.AwardedMaterialList == null)
				instance.AwardedMaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.ConsumableInventoryList == null)
				instance.ConsumableInventoryList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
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
						instance.AwardedMaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.ConsumableInventoryList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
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
		public byte[] ToBytes() => ConsumeMaterialCrateResponse.SerializeToBytes(this);

		
		/// <summary>
		/// Writes Error, then all awarded materials, then all inventory entries; null fields and
		/// empty lists contribute no bytes.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ConsumeMaterialCrateResponse instance)
		{
			// Pooled scratch stream for measuring each nested message before writing its length.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(10);
				// Reset before each nested message so the previous one's bytes are not repeated.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				// Example: a 4-byte quantity in the awarded list is written as 18, 4, then those 4
				// bytes.
				var bytes = (uint)msField.Length;
				ProtocolParser.WriteUInt32(stream, bytes);
				msField.WriteTo(stream);
			}
			if(instance.AwardedMaterialList != null)
			{
				foreach(var i in instance.AwardedMaterialList)
				{
					stream.WriteByte(18);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					var bytes = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, bytes);
					msField.WriteTo(stream);
				}
			}
			if(instance.ConsumableInventoryList != null)
			{
				foreach(var i in instance.ConsumableInventoryList)
				{
					stream.WriteByte(26);
					msField.SetLength(0);
					Com.Elroria.Millennium.Protobuf.Commons.Quantity.Serialize(msField, i);
					var bytes = (uint)msField.Length;
					ProtocolParser.WriteUInt32(stream, bytes);
					msField.WriteTo(stream);
				}
			}
			// Returns the scratch stream to the pool for reuse.
			ProtocolParser.Stack.Push(msField);
		}
		public static byte[] SerializeToBytes(ConsumeMaterialCrateResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				ConsumeMaterialCrateResponse.Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Serializes to an array to learn its size, then writes the varint length and the bytes;
		/// e.g. 130 bytes get the prefix 0x82 0x01.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, ConsumeMaterialCrateResponse instance)
		{
			var data = ConsumeMaterialCrateResponse.SerializeToBytes(instance);
			
			ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
