/*
 * Encodes and decodes a protobuf message with two optional nested messages: an error at field 1
 * and a march at field 2, both length-delimited. All readers share one loop. Each key byte is
 * matched against the two known fields, and any other field is parsed as a full key and skipped,
 * so unknown data is tolerated. The readers differ only in where they stop: at end of stream,
 * after a varint length prefix, or after a length the caller gives. Serialize borrows a scratch
 * stream from ProtocolParser.Stack to measure each nested message before writing its length, then
 * returns it.
 */
namespace Com.Elroria.Millennium.Protobuf.Marches
{
  [global::System.Serializable]
  public partial class MarchArrivalCheatResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Null means field 1 was absent on the wire, and Serialize writes nothing for a null value.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;
    public Com.Elroria.Millennium.Protobuf.Marches.March March;

    /// <summary>
    /// Parses the buffer into this same instance and returns it, so nested messages already present
    /// are merged with the decoded bytes, not replaced.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }

		
		/// <summary>
		/// Read the object from a stream
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse Deserialize(global::System.IO.Stream stream)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object from the stream with a preceding length
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object from the stream of length
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse Deserialize(byte[] buffer)
		{
			var instance = new Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Wraps the buffer in a MemoryStream and reads to its end; the caller's instance is filled
		/// in place and also returned.
		/// </summary>
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse Deserialize(byte[] buffer, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;	}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse Deserialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
		{
			// Reads until ReadByte returns -1, so the whole rest of the stream is taken as this
			// message; an empty stream leaves both fields null.
			while (true)
			{
				int keyByte = stream.ReadByte();
		
				if (keyByte == -1)
					break;
		
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2 (1 << 3 | 2), a length-prefixed nested
					// message. If Error already exists, the new bytes are merged into it rather
					// than replacing it, so a repeated field 1 combines both occurrences.
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					// Key 18 is field 2 with wire type 2 (2 << 3 | 2), handled the same way for
					// March.
					case 18:
						if (instance.March == null)
							instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
						continue;
					default:
						// Any other byte is taken as the first byte of a varint key, which ReadKey
						// completes from the stream; this also covers field numbers above 15,
						// whose keys need more than one byte.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0) throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						
						// Skips the unknown field's payload according to its wire type, keeping
						// the stream aligned on the next key.
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
		
		
			return instance;		
		}
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
		{
			// The length prefix is a varint, and limit marks where this message ends, which needs
			// a stream that reports Position; a prefix of 7 read with the stream then at position
			// 20 gives limit 27.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Stopping exactly at limit is the normal end; being past it means a nested field
				// ran over this message's boundary, which is rejected.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Unlike Deserialize, reaching end of stream here throws, because the prefix
				// promised more bytes.
				if (keyByte == -1)
					throw new global::System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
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
		
		public static Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
		{
			// Works like DeserializeLengthDelimited, except the caller supplies the length instead
			// of a prefix being read; a length of 0 returns at once with the instance unchanged.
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
					case 10:
						if (instance.Error == null)
							instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					case 18:
						if (instance.March == null)
							instance.March = Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Marches.March.DeserializeLengthDelimited(stream, instance.March);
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

    public static void Serialize(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
    {
			// Borrows a scratch stream from the shared stack. Each nested message is written into
			// it first so its byte length is known before the length prefix goes out, and the
			// stream is pushed back at the end.
			var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			if (instance.Error != null)
			{
				stream.WriteByte(10);
				// Clearing is needed because the same scratch stream serves both fields; without
				// it, March's length and bytes would include Error's.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint keyField_Length = (uint)msField.Length;
				// Output order is key, varint length, body: an Error serializing to 5 bytes comes
				// out as 0x0A, 0x05 and those 5 bytes.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyField_Length);
				msField.WriteTo(stream);
			}
			if (instance.March != null)
			{
				stream.WriteByte(18);
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Marches.March.Serialize(msField, instance.March);
				uint keyField_Length = (uint)msField.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, keyField_Length);
				msField.WriteTo(stream);
			}
			SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
		
		public static byte[] SerializeToBytes(Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray copies only the written bytes, so the result has exactly the serialized
				// length.
				return ms.ToArray();
			}	
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, Com.Elroria.Millennium.Protobuf.Marches.MarchArrivalCheatResponse instance)
		{
			// Serializes to a temporary array first so the varint length prefix can be written
			// ahead of the data, matching what DeserializeLengthDelimited reads.
			byte[] data = SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
