/*
 * Reads and writes a protocol buffer message with an optional ErrorMessage as field 1 and a 64-bit
 * MercenaryBaseId as field 2. The Deserialize overloads read a whole stream or byte array.
 * DeserializeLengthDelimited and DeserializeLength read only a bounded slice of a larger stream.
 * All of them fill one instance in place. In the other direction, Serialize writes the fields,
 * SerializeToBytes collects that output into an array, and SerializeLengthDelimited puts the byte
 * count in front so the message can sit inside an outer message.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{	
	[Serializable]
	public class MercenaryBaseSingleSpawnCheatResponse : IProtoBuf
	{
		/// <summary>
		/// Null means field 1 was absent when parsed; Serialize then leaves the field out entirely.
		/// </summary>
		public ErrorMessage Error;
		public long MercenaryBaseId;

		/// <summary>
		/// Parses into this object rather than a new one, so fields missing from the buffer keep
		/// their current values.
		/// </summary>
		public IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static MercenaryBaseSingleSpawnCheatResponse Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseSingleSpawnCheatResponse();
			Deserialize(stream, instance);
			return instance;    	
		}
		public static MercenaryBaseSingleSpawnCheatResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseSingleSpawnCheatResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static MercenaryBaseSingleSpawnCheatResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseSingleSpawnCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static MercenaryBaseSingleSpawnCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseSingleSpawnCheatResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseSingleSpawnCheatResponse Deserialize(byte[] buffer, MercenaryBaseSingleSpawnCheatResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads tags until the stream reports its end, so everything left in the stream is treated
		/// as this one message. Unknown fields are skipped, so a sender that adds fields does not
		/// break this reader.
		/// </summary>
		public static MercenaryBaseSingleSpawnCheatResponse Deserialize(Stream stream, MercenaryBaseSingleSpawnCheatResponse instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
                    // Tag 10 is field 1 with wire type 2 (length-delimited). If Error already
                    // exists, the new data is merged into it instead of replacing it, so an Error
                    // that appears twice combines both parts.
                    case 10:
                        if(instance.Error == null)
                        {
	                        instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
						}
						else
						{
	                        ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						}
                        continue;
                    // Tag 16 is field 2 as a varint. Casting back to long restores negative ids
                    // that were written as 64-bit two's-complement values.
                    case 16:
                            instance.MercenaryBaseId = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
				}

                // Any other tag is decoded as a full key, which may span several bytes, so SkipKey
                // knows the wire type and how many bytes to drop.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
            }

			return instance;
		}
		public static MercenaryBaseSingleSpawnCheatResponse DeserializeLengthDelimited(Stream stream, MercenaryBaseSingleSpawnCheatResponse instance)
        {
            long length = ProtocolParser.ReadUInt32(stream);
            return DeserializeLength(stream, (int)length, instance);
        }

        public static MercenaryBaseSingleSpawnCheatResponse DeserializeLength(Stream stream, int length, MercenaryBaseSingleSpawnCheatResponse instance)
		{
			// The message must end exactly at limit. For example, a length of 5 read at position
			// 11 gives limit 16, and a field that moves the position to 17 throws rather than
			// reading into the next message.
			long limit = stream.Position + length;
			
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Within a declared length, running out of data means the input is truncated. The
				// unbounded Deserialize, by contrast, treats end of stream as the normal stop.
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte)
				{
                    case 10:
                            if(instance.Error == null)
                            {
                                instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
                            }
                            else
                            {
                                ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
                            }
                            continue;
                    case 16:
                            instance.MercenaryBaseId = (long)ProtocolParser.ReadUInt64(stream);
                            continue;
				}

                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
            }

			return instance;
		}
			
		
        public byte[] ToBytes()
        {
			return SerializeToBytes(this);
		}

        public static void Serialize(Stream stream, MercenaryBaseSingleSpawnCheatResponse instance)
		{
			// The pooled MemoryStream lets Error be written first, so its byte length is known
			// before the length prefix goes out ahead of it.
			var msField = ProtocolParser.Stack.Pop();
			if(instance.Error != null)
			{
				stream.WriteByte(0x0a);
				msField.SetLength(0);
                ErrorMessage.Serialize(msField, instance.Error);
				var data = (uint)msField.Length;
                ProtocolParser.WriteUInt32(stream, data);
                msField.WriteTo(stream);
			}
				// MercenaryBaseId is written even when it is zero, so the output always contains
				// field 2.
				stream.WriteByte(0x10);
            ProtocolParser.WriteUInt64(stream, (ulong)instance.MercenaryBaseId);
			// Returns the borrowed buffer to the shared pool so the next Serialize call can reuse
			// it.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(MercenaryBaseSingleSpawnCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);		
				return ms.ToArray();
			}
		}

        public static void SerializeLengthDelimited(Stream stream, MercenaryBaseSingleSpawnCheatResponse instance)
        {
	        // Serializes to a separate array first because the varint length prefix has to come
	        // before the body.
	        byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
      	}
	}
	
}
