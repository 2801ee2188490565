/*
 * Reads and writes a protocol buffer message whose only field, RegionId, is field 1 encoded as a
 * varint. Parsing either runs to the end of a stream or byte array, or stops at a declared length
 * when the message is embedded in a larger stream. Unknown fields are skipped in both cases.
 * SerializeToBytes and SerializeLengthDelimited both build on Serialize, and the second adds a
 * length prefix for embedding.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{	
	[Serializable]
	public class MercenaryBaseVeinCleanupCheatRequest : IProtoBuf
	{
		/// <summary>
		/// Stays 0 on a new instance when parsed input has no field 1.
		/// </summary>
		public int RegionId;

		public IProtoBuf ToObject(byte[] buffer)
		{
			// Reuses this object, so a buffer without field 1 leaves RegionId unchanged.
			return Deserialize(buffer, this);
		}

		public static MercenaryBaseVeinCleanupCheatRequest Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseVeinCleanupCheatRequest();
			Deserialize(stream, instance);
			return instance;    	
		}
		public static MercenaryBaseVeinCleanupCheatRequest DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseVeinCleanupCheatRequest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static MercenaryBaseVeinCleanupCheatRequest DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseVeinCleanupCheatRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static MercenaryBaseVeinCleanupCheatRequest Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseVeinCleanupCheatRequest();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseVeinCleanupCheatRequest Deserialize(byte[] buffer, MercenaryBaseVeinCleanupCheatRequest instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseVeinCleanupCheatRequest Deserialize(Stream stream, MercenaryBaseVeinCleanupCheatRequest instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
                    // Tag 8 is field 1 with wire type 0. The value is read as 64 bits and then
                    // cast to int, which keeps the low 32 bits. This undoes the sign extension
                    // Serialize applies, so -1 round-trips.
                    case 8:
                            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
                            continue;
				}

                // Other tags, including multi-byte keys for higher field numbers, are fully
                // decoded so SkipKey can step over the value according to its wire type. Field
                // number 0 is never valid in protobuf.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
            }

			return instance;
		}
		public static MercenaryBaseVeinCleanupCheatRequest DeserializeLengthDelimited(Stream stream, MercenaryBaseVeinCleanupCheatRequest instance)
        {
            // The prefix is a varint byte count. DeserializeLength then takes the current position
            // plus that count as the end of the message.
            long length = ProtocolParser.ReadUInt32(stream);
            return DeserializeLength(stream, (int)length, instance);
        }

        public static MercenaryBaseVeinCleanupCheatRequest DeserializeLength(Stream stream, int length, MercenaryBaseVeinCleanupCheatRequest instance)
		{
			// Needs a stream whose Position can be read, such as a MemoryStream.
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
				// Reaching end of stream before limit means the declared length was longer than
				// the data actually present.
				if (keyByte == -1)
					throw new EndOfStreamException();

				switch (keyByte)
				{
                    case 8:
                            instance.RegionId = (int)ProtocolParser.ReadUInt64(stream);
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

        public static void Serialize(Stream stream, MercenaryBaseVeinCleanupCheatRequest instance)
		{
			var msField = ProtocolParser.Stack.Pop();
				stream.WriteByte(0x08);
            // A negative id is sign-extended to 64 bits, so -1 becomes the ten-byte varint of
            // 0xFFFFFFFFFFFFFFFF instead of a shorter form. The field is written even when it is
            // 0.
            ProtocolParser.WriteUInt64(stream, (ulong)instance.RegionId);
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(MercenaryBaseVeinCleanupCheatRequest instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);		
				return ms.ToArray();
			}
		}

        public static void SerializeLengthDelimited(Stream stream, MercenaryBaseVeinCleanupCheatRequest instance)
        {
	        // Builds the body first so its exact length is known for the prefix.
	        byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
      	}
	}
	
}
