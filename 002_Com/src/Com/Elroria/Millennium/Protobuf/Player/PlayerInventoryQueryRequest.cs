/*
 * Decodes a protocol buffer message that carries one enum field, the inventory type, into a
 * PlayerInventoryQueryRequest. The static overloads that take an instance do the parsing. The
 * overloads that take only a stream, a length or a byte array create a fresh instance and delegate
 * to them, and ToObject decodes into the current object. Three framings are handled: reading to
 * the end of the stream, reading a varint length prefix first, and reading a byte count given by
 * the caller. Field 1 is matched directly on its single-byte key, and every other field is
 * skipped.
 */
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Com.Elroria.Millennium.Protobuf.Player
{
	[global::System.Serializable]
	public partial class PlayerInventoryQueryRequest : IProtoBuf
	{
		/// <summary>
		/// Field 1 on the wire, encoded as a varint. Each decode sets it to CONSUMABLE before
		/// reading, so input without field 1 leaves that value.
		/// </summary>
		public InventoryType Type;

		#region PlayerInventoryQueryRequest implementation
		/// <summary>
		/// Overwrites this object's Type from the buffer and returns this same object, not a new
		/// one.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject (byte[] buffer)
		{
			return Deserialize (buffer, this);
		}
		#endregion
		#region Standard static Serialize / Deserialize methods

		public static PlayerInventoryQueryRequest Deserialize(Stream stream)
		{
			PlayerInventoryQueryRequest instance = new PlayerInventoryQueryRequest();
			PlayerInventoryQueryRequest.Deserialize(stream, instance);
			return instance;
		}

		public static PlayerInventoryQueryRequest DeserializeLengthDelimited(Stream stream)
		{
			PlayerInventoryQueryRequest instance = new PlayerInventoryQueryRequest();
			PlayerInventoryQueryRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PlayerInventoryQueryRequest DeserializeLength(Stream stream, int length)
		{
			PlayerInventoryQueryRequest instance = new PlayerInventoryQueryRequest();
			PlayerInventoryQueryRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlayerInventoryQueryRequest Deserialize(byte[] buffer)
		{
			PlayerInventoryQueryRequest instance = new PlayerInventoryQueryRequest();
			using (var ms = new MemoryStream(buffer))
				PlayerInventoryQueryRequest.Deserialize(ms, instance);
			return instance;
		}

		public static PlayerInventoryQueryRequest Deserialize(byte[] buffer, PlayerInventoryQueryRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				PlayerInventoryQueryRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads keys until ReadByte returns -1, so the whole remaining stream is taken as one
		/// message. An empty stream yields an instance holding only the default Type.
		/// </summary>
		public static PlayerInventoryQueryRequest Deserialize(Stream stream, PlayerInventoryQueryRequest instance)
		{
			instance.Type = InventoryType.CONSUMABLE;
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key byte 8 is field 1 with wire type 0 (1 << 3 | 0), so the varint that
					// follows is the enum value.
					case 8:
						instance.Type = (InventoryType)(int)ProtocolParser.ReadUInt64(stream);
					
						continue;
				}
				
				// For any key not matched above, ReadKey finishes decoding the key from the byte
				// already read, and SkipKey then skips the field according to its wire type.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			
			
			
			return instance;
		}

		public static PlayerInventoryQueryRequest DeserializeLengthDelimited(Stream stream, PlayerInventoryQueryRequest instance)
		{
			instance.Type = InventoryType.CONSUMABLE;
			// Example: for bytes 02 08 03, the length 2 is read from position 0, leaving Position
			// at 1, so limit is 3. Key 8 and value 3 are then read, Position reaches 3, and the
			// loop stops with Type set to (InventoryType)3.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while(true)
			{
				// Ending exactly on the limit counts as success. A read that runs past the limit
				// throws rather than treating bytes of the following data as part of this message.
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
					case 8:
						instance.Type = (InventoryType)(int)ProtocolParser.ReadUInt64(stream);
					
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if(field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			

			
			return instance;
		}
		
		public static PlayerInventoryQueryRequest DeserializeLength(Stream stream, int length, PlayerInventoryQueryRequest instance)
		{
			instance.Type = InventoryType.CONSUMABLE;
			// Same loop as the length-delimited form, except the byte count comes from the caller
			// instead of from a prefix in the stream.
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
					case 8:
						instance.Type = (InventoryType)(int)ProtocolParser.ReadUInt64(stream);
					
						continue;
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
