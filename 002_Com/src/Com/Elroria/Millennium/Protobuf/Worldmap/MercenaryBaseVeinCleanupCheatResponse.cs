/*
 * Reads and writes a protocol buffer message with one optional field: an ErrorMessage as field 1,
 * stored length-delimited. Each reader fills a single instance. The plain Deserialize overloads
 * stop at end of input, while DeserializeLength stops at a byte limit taken from a varint prefix.
 * Serialize writes the nested message through a pooled buffer so its size can be written in front
 * of it. SerializeLengthDelimited adds an outer size for embedding.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Com.Elroria.Millennium.Protobuf.Worldmap
{	
	[Serializable]
	public class MercenaryBaseVeinCleanupCheatResponse : IProtoBuf
	{
		/// <summary>
		/// Null means the field is absent. A serialized message with Error null is zero bytes long.
		/// </summary>
		public ErrorMessage Error;

		public IProtoBuf ToObject(byte[] buffer)
		{
			// Parses into this instance, so an existing Error is merged with the incoming one
			// rather than replaced.
			return Deserialize(buffer, this);
		}

		public static MercenaryBaseVeinCleanupCheatResponse Deserialize(Stream stream)
		{
			var instance = new MercenaryBaseVeinCleanupCheatResponse();
			Deserialize(stream, instance);
			return instance;    	
		}
		public static MercenaryBaseVeinCleanupCheatResponse DeserializeLengthDelimited(Stream stream)
		{
			var instance = new MercenaryBaseVeinCleanupCheatResponse();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static MercenaryBaseVeinCleanupCheatResponse DeserializeLength(Stream stream, int length)
		{
			var instance = new MercenaryBaseVeinCleanupCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		public static MercenaryBaseVeinCleanupCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new MercenaryBaseVeinCleanupCheatResponse();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MercenaryBaseVeinCleanupCheatResponse Deserialize(byte[] buffer, MercenaryBaseVeinCleanupCheatResponse instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Stops cleanly only when the stream returns -1, so the caller must provide a stream or
		/// buffer that holds just this message.
		/// </summary>
		public static MercenaryBaseVeinCleanupCheatResponse Deserialize(Stream stream, MercenaryBaseVeinCleanupCheatResponse instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
                    // Tag 10 is field 1 with wire type 2. A nested ErrorMessage reads its own
                    // length prefix and then merges into the existing object if one is present.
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
				}

                // Any unrecognised field is skipped by wire type after checking that its field
                // number is not 0.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                uint field = key.Field;
                if (field == 0)
                    throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                
                ProtocolParser.SkipKey(stream, key);
            }

			return instance;
		}
		public static MercenaryBaseVeinCleanupCheatResponse DeserializeLengthDelimited(Stream stream, MercenaryBaseVeinCleanupCheatResponse instance)
        {
            long length = ProtocolParser.ReadUInt32(stream);
            return DeserializeLength(stream, (int)length, instance);
        }

        public static MercenaryBaseVeinCleanupCheatResponse DeserializeLength(Stream stream, int length, MercenaryBaseVeinCleanupCheatResponse instance)
		{
			// For example, if the length is 3 and the stream is at position 4, the loop must stop
			// with Position exactly 7. Overrunning the limit throws, and a short stream throws
			// EndOfStreamException.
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

        public static void Serialize(Stream stream, MercenaryBaseVeinCleanupCheatResponse instance)
		{
			var msField = ProtocolParser.Stack.Pop();
			// When Error is null nothing at all is written, which is how absence is encoded.
			if(instance.Error != null)
			{
				stream.WriteByte(0x0a);
				// The pooled buffer may hold bytes from an earlier use, so it is cleared before
				// the nested message is written into it.
				msField.SetLength(0);
                ErrorMessage.Serialize(msField, instance.Error);
				var data = (uint)msField.Length;
                // The nested length has to precede its bytes, which is why Error is written to
                // msField first and copied out afterwards.
                ProtocolParser.WriteUInt32(stream, data);
                msField.WriteTo(stream);
			}
			// Pushes the buffer back on both paths so the pool does not lose it.
			ProtocolParser.Stack.Push(msField);
		}

		public static byte[] SerializeToBytes(MercenaryBaseVeinCleanupCheatResponse instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);		
				return ms.ToArray();
			}
		}

        public static void SerializeLengthDelimited(Stream stream, MercenaryBaseVeinCleanupCheatResponse instance)
        {
	        // The body is built in full first because its length must be written before it.
	        byte[] buffer = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
      	}
	}
	
}
