/*
 * Decodes a protocol buffer message into a PlayerInventoryQueryResponse holding an optional error,
 * three repeated lists and an optional manufacturing task. The overloads that take an instance do
 * the work. The others create a new instance, or wrap a byte array in a MemoryStream, and
 * delegate. Each parse first makes sure the three lists exist, then loops over keys. It dispatches
 * the five known single-byte keys to the nested types' DeserializeLengthDelimited and skips any
 * other field. Framing follows the request type: read to end of stream, after a varint length
 * prefix, or for a length the caller gives.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public partial class PlayerInventoryQueryResponse : IProtoBuf
	{
		/// <summary>
		/// Field 1. It stays null when absent from the input, and a repeated occurrence is decoded
		/// into the existing object instead of replacing it.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, each element a length-delimited Quantity. Decoding appends to this list and
		/// does not clear it first.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableList;
		/// <summary>
		/// Field 3, with the same element type and encoding as ConsumableList.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> MaterialList;
		/// <summary>
		/// Field 4, with one length-delimited Equipment per element.
		/// </summary>
		public List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment> EquipmentList;
		/// <summary>
		/// Field 5, handled like Error: decoded into the existing object when already set.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask ManufacturingTask;

		#region PlayerInventoryQueryResponse implementation
		/// <summary>
		/// Decodes into this object. Because lists are only appended to, calling this on an
		/// instance that already holds elements adds the new ones after the old ones.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}
		#endregion
		#region Standard static Serialize / Deserialize methods

		public static PlayerInventoryQueryResponse Deserialize(Stream stream)
		{
			PlayerInventoryQueryResponse instance = new PlayerInventoryQueryResponse();
			PlayerInventoryQueryResponse.Deserialize(stream, instance);
			return instance;
		}

		public static PlayerInventoryQueryResponse DeserializeLengthDelimited(Stream stream)
		{
			PlayerInventoryQueryResponse instance = new PlayerInventoryQueryResponse();
			PlayerInventoryQueryResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PlayerInventoryQueryResponse DeserializeLength(Stream stream, int length)
		{
			PlayerInventoryQueryResponse instance = new PlayerInventoryQueryResponse();
			PlayerInventoryQueryResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlayerInventoryQueryResponse Deserialize(byte[] buffer)
		{
			PlayerInventoryQueryResponse instance = new PlayerInventoryQueryResponse();
			using (var ms = new MemoryStream(buffer))
				PlayerInventoryQueryResponse.Deserialize(ms, instance);
			return instance;
		}

		public static PlayerInventoryQueryResponse Deserialize(byte[] buffer, PlayerInventoryQueryResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				PlayerInventoryQueryResponse.Deserialize(ms, instance);
			return instance;
		}

		public static PlayerInventoryQueryResponse Deserialize(Stream stream, PlayerInventoryQueryResponse instance)
		{
			// Lists are created only when null. This keeps the Add calls below from hitting null,
			// and input without these fields still yields empty lists rather than null.
			if(instance.ConsumableList == null)
				instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.EquipmentList == null)
				instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2 (1 << 3 | 2). The nested decoder reads
					// the length prefix and stops at that length, so this loop resumes right after
					// the field.
					case 10:
					{
						// When Error already exists, it is passed to the overload that fills a
						// given instance rather than being replaced with a new object.
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					}
					// Keys 18, 26 and 34 are fields 2, 3 and 4 with wire type 2. Each occurrence
					// adds exactly one element, in input order.
					case 18:
						instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
						continue;
					// Key 42 is field 5 with wire type 2 (5 << 3 | 2), decoded the same way as
					// Error.
					case 42:
					{
						if(instance.ManufacturingTask == null)
							instance.ManufacturingTask = Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.DeserializeLengthDelimited(stream, instance.ManufacturingTask);
						continue;
					}
				}
				
				// Any other key is completed by ReadKey and skipped by wire type. This includes
				// keys of fields above 15, whose key takes more than one byte.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}
		
		public static PlayerInventoryQueryResponse DeserializeLengthDelimited(Stream stream, PlayerInventoryQueryResponse instance)
		{
			if(instance.ConsumableList == null)
				instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.EquipmentList == null)
				instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
			// The varint length counts only the bytes after the prefix, so it is added to the
			// position reached after reading the prefix. Example: a prefix of 5 that ends at
			// position 1 gives a limit of 6.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Nested reads may overrun the limit. Landing exactly on the limit ends the
				// message, and going past it throws.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Inside a framed message, reaching end of stream before the limit means the
				// message is truncated, so it throws.
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
					{
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					}
					case 18:
						instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
						continue;
					case 42:
					{
						if(instance.ManufacturingTask == null)
							instance.ManufacturingTask = Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.DeserializeLengthDelimited(stream, instance.ManufacturingTask);
						continue;
					}
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			

			
			return instance;
		}
		
		public static PlayerInventoryQueryResponse DeserializeLength(Stream stream, int length, PlayerInventoryQueryResponse instance)
		{
			if(instance.ConsumableList == null)
				instance.ConsumableList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.MaterialList == null)
				instance.MaterialList = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
			if(instance.EquipmentList == null)
				instance.EquipmentList = new List<Com.Elroria.Millennium.Protobuf.Equipment.Equipment>();
			// The caller supplies the length, so no prefix is read. The limit is the absolute end
			// position in the stream.
			long limit = stream.Position + length;
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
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
					{
						if(instance.Error == null)
							instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						else
							ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					}
					case 18:
						instance.ConsumableList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 26:
						instance.MaterialList.Add(Com.Elroria.Millennium.Protobuf.Commons.Quantity.DeserializeLengthDelimited(stream));
						continue;
					case 34:
						instance.EquipmentList.Add(Com.Elroria.Millennium.Protobuf.Equipment.Equipment.DeserializeLengthDelimited(stream));
						continue;
					case 42:
					{
						if(instance.ManufacturingTask == null)
							instance.ManufacturingTask = Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.DeserializeLengthDelimited(stream);
						else
							Com.Elroria.Millennium.Protobuf.Equipment.ManufacturingTask.DeserializeLengthDelimited(stream, instance.ManufacturingTask);
						continue;
					}
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			

			
			return instance;
		}
		#endregion
	}
}
