/*
 * Encodes and decodes a protobuf message holding a single 64-bit integer at field 1, sent as a
 * varint. The three readers share a loop that matches the one-byte key 8 and skips any other field
 * by its wire type. They differ only in where they stop: at end of stream, after a varint length
 * prefix, or after a length the caller gives. The writers emit the field on every call, even when
 * it is zero.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
  [global::System.Serializable]
  public partial class MarchCargoData : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Stored on the wire as the unsigned 64-bit pattern of this value, so negatives round-trip but
    /// take ten varint bytes; it stays 0 when field 1 is absent.
    /// </summary>
    public long CargoId;

    /// <summary>
    /// Decodes into this instance and returns it; a CargoId already set is overwritten only if the
    /// buffer contains field 1.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		
		/// <summary>
		/// Read the object from a stream
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData Deserialize(global::System.IO.Stream stream)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object from the stream with a preceding length
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object from the stream of length
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData Deserialize(byte[] buffer)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;	}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
		
				// End of stream is the normal end here; an empty stream leaves CargoId at 0.
				if (keyByte == -1)
					break;
		
				switch (keyByte)
				{
					// Key 8 is field 1 with wire type 0 (1 << 3 | 0), a varint. The value is read
					// as ulong and cast back, so -1 arrives as 0xFFFFFFFFFFFFFFFF and becomes -1
					// again. If the field appears twice, the last value wins.
					case 8:
						instance.CargoId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						// Other key bytes begin a varint key that ReadKey completes; field 0
						// cannot occur in valid data and is treated as a corrupt stream.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		
		
			return instance;		
		}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
		{
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// limit is the position where this message ends, so the stream must support Position;
			// a prefix of 3 read at position 10 gives limit 13.
			long limit = stream.Position + length;
			while (true)
			{
				// Reaching limit exactly ends the message; passing it means a skipped field ran
				// beyond the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// End of stream before limit means the data is shorter than its prefix claimed.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.CargoId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		
		
			return instance;
		}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
		{
			// The caller-supplied length replaces the prefix; a length of 0 returns at once with
			// CargoId unchanged.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.CargoId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		
		
			return instance;
		}
		
    public byte[] ToBytes() { return SerializeToBytes(this); }

    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
    {
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			{
				// There is no zero check, so the field is always written: CargoId 300 gives 0x08,
				// 0xAC, 0x02, and CargoId 0 gives 0x08, 0x00.
				stream.WriteByte(8);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CargoId);
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
		
		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}	
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchCargoData instance)
		{
			byte[] data = SerializeToBytes(instance);
			// The prefix counts only the body bytes: for CargoId 300 the output is 0x03 followed
			// by 0x08, 0xAC, 0x02.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
