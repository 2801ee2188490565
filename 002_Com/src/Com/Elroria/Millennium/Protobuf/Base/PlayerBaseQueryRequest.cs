/*
 * Holds one signed 64-bit id and converts it to and from protocol buffer bytes. Every Deserialize
 * overload ends in one of three read loops: read to the end of the stream, read up to a varint
 * length prefix, or read up to a length the caller passes. The overloads that take a byte array or
 * no instance only wrap those loops. Serialize writes the single field, and the byte-array and
 * length-delimited writers are built on it. The parser skips fields the loops do not recognise, so
 * messages with extra fields are still accepted.
 */
namespace Com.Elroria.Millennium.Protobuf.Base {

	[global::System.Serializable]
	public class PlayerBaseQueryRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {

		/// <summary>
		/// Field 1, sent as a varint. It is cast to ulong on write and back to long on read, so a
		/// negative id such as -1 comes back as -1.
		/// </summary>
		public long BaseId;

		/// <summary>
		/// Fills this instance in place. If the buffer has no field 1, the current BaseId is kept.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}


		public static PlayerBaseQueryRequest Deserialize(System.IO.Stream stream)
		{
		    var instance = new PlayerBaseQueryRequest();
		    Deserialize(stream, instance);
		    return instance;
		}

		public static PlayerBaseQueryRequest DeserializeLengthDelimited(System.IO.Stream stream)
		{
		    var instance = new PlayerBaseQueryRequest();
		    DeserializeLengthDelimited(stream, instance);
		    return instance;
		}

		public static PlayerBaseQueryRequest DeserializeLength(System.IO.Stream stream, int length)
		{
		    var instance = new PlayerBaseQueryRequest();
		    DeserializeLength(stream, length, instance);
		    return instance;
		}

		/// <summary>
		/// Wraps the array in a MemoryStream and reads to its end, so the whole array must be
		/// exactly one message.
		/// </summary>
		public static PlayerBaseQueryRequest Deserialize(byte[] buffer)
		{
		    var instance = new PlayerBaseQueryRequest();
			using(var ms = new System.IO.MemoryStream(buffer))
			    Deserialize(ms, instance);
			return instance;
		}

		public static PlayerBaseQueryRequest Deserialize(byte[] buffer, PlayerBaseQueryRequest instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PlayerBaseQueryRequest Deserialize(System.IO.Stream stream, PlayerBaseQueryRequest instance)
		{
			// Reads tags until ReadByte returns -1. An empty stream returns the instance
			// unchanged, and the stream must hold nothing after this message.
			while (true)
			{
				int b = stream.ReadByte();
				if (b == -1)
					break;

				switch (b)
				{
					
						// Tag 8 is field 1 with wire type 0, since (1 << 3) | 0 = 8. If the field
						// appears twice, the later value overwrites the earlier one.
						case 8:
						
							instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						
					default:
						// Any other byte starts a key that may run over more bytes. ReadKey
						// finishes decoding it, and SkipKey consumes its value according to its
						// wire type.
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						// Field number 0 is invalid in protocol buffers, so reaching it means the
						// bytes are out of step with the message layout.
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;

				}
			
			}
			
			return instance;
		}

		public static PlayerBaseQueryRequest DeserializeLengthDelimited(System.IO.Stream stream, PlayerBaseQueryRequest instance)
		{
			// The varint prefix gives the body size, and limit is the position where the body
			// ends. This needs a stream whose Position can be read.
			long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// A value that runs across the limit leaves Position past it, which throws instead
				// of stopping. Example: if Position is 5 after reading prefix 3, limit is 8, and
				// reading 08 AC 02 stops exactly at 8.
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				}
				int b = stream.ReadByte();
				// Running out of bytes before the limit means the prefix claimed more bytes than
				// the stream holds.
				if (b == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (b)
				{
					
						case 8:
						
							instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;

				}
			
			}
			
			return instance;
		}

		public static PlayerBaseQueryRequest DeserializeLength(System.IO.Stream stream, int length, PlayerBaseQueryRequest instance)
		{
			// Same bounded loop as the length-delimited reader, except the caller supplies the
			// body length instead of it being read from the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

				}
				int b = stream.ReadByte();
				if (b == -1)
					throw new global::System.IO.EndOfStreamException();

				switch (b)
				{
					
						case 8:
						
							instance.BaseId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
							continue;
						
					default:
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						uint field = key.Field;
						if (field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;

				}
			
			}
			
			return instance;
		}

		public byte[] ToBytes()
		{
		    return SerializeToBytes(this);
		}
		public static void Serialize(System.IO.Stream stream, PlayerBaseQueryRequest instance)
		{
			var msInstanceStack = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			
			// BaseId is written even when it is 0, so a default instance serializes to the two
			// bytes 08 00. BaseId 300 gives 08 AC 02.
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msInstanceStack);
		}

		public static byte[] SerializeToBytes(PlayerBaseQueryRequest instance)
		{
		    using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PlayerBaseQueryRequest instance)
		{
		    // The body is built first so its byte count is known before the varint prefix is
		    // written. For BaseId 300 the output is 03 08 AC 02.
		    byte[] buffer = SerializeToBytes(instance);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
		    stream.Write(buffer, 0, buffer.Length);
		}

	}
	
}
