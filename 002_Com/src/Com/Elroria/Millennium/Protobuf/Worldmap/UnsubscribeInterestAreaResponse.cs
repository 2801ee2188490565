/*
 * Holds an optional error record as protobuf field 1 and moves it to and from protobuf bytes. Each
 * read overload ends in one of three loops: one stops at the end of the stream, one reads a varint
 * length first, and one takes a length from the caller. All three treat key byte 10 as the error
 * record and skip any other field. Serialize omits field 1 when Error is null, so such an instance
 * encodes to nothing. It measures the nested record in a scratch MemoryStream borrowed from
 * ProtocolParser.Stack before writing its length.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {

	[global::System.Serializable]
	public class UnsubscribeInterestAreaResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {

		/// <summary>
		/// Stays null unless field 1 is read. A null value is simply not written, so absence and
		/// "no error" look the same on the wire.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

		public UnsubscribeInterestAreaResponse() {}
		
		/// <summary>
		/// Reads into this instance, merging field 1 into any Error it already holds.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static UnsubscribeInterestAreaResponse Deserialize(global::System.IO.Stream stream)
		{
			UnsubscribeInterestAreaResponse instance = new UnsubscribeInterestAreaResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static UnsubscribeInterestAreaResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			UnsubscribeInterestAreaResponse instance = new UnsubscribeInterestAreaResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UnsubscribeInterestAreaResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			UnsubscribeInterestAreaResponse instance = new UnsubscribeInterestAreaResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UnsubscribeInterestAreaResponse Deserialize(byte[] buffer)
		{
			UnsubscribeInterestAreaResponse instance = new UnsubscribeInterestAreaResponse();
			// The MemoryStream's end marks the message end for the unbounded loop.
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static UnsubscribeInterestAreaResponse Deserialize(byte[] buffer, UnsubscribeInterestAreaResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UnsubscribeInterestAreaResponse Deserialize(global::System.IO.Stream stream, UnsubscribeInterestAreaResponse instance)
		{
			// Reads until ReadByte returns -1, so the stream must contain only this message.
			// Anything following would be parsed as further fields.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key byte 10 means field 1 with length-delimited wire type ((1 << 3) | 2). If
					// Error is already set, the new bytes are merged into it rather than replacing
					// it.
					case 10:
		        		if (instance.Error == null)
		        			instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
						// For any other byte, the rest of the varint key is read and the field's
						// payload skipped, so unknown fields are ignored. Field 0 cannot occur in
						// valid data and raises an exception.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
			return instance;
		}

		public static UnsubscribeInterestAreaResponse DeserializeLengthDelimited(global::System.IO.Stream stream, UnsubscribeInterestAreaResponse instance)
		{
			// Reading the varint length moves Position past the prefix, so adding Position
			// afterwards gives the end offset. For example, a prefix 4 at offset 0 gives a limit
			// of 5. The stream must support Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// An exact match ends the message. Going past it means a nested field overran the
				// declared size, and reaching end of stream before the limit throws.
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
		        			instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
			return instance;
		}

		public static UnsubscribeInterestAreaResponse DeserializeLength(global::System.IO.Stream stream, int length, UnsubscribeInterestAreaResponse instance)
		{
			// Same bounded loop as the prefixed reader, with the size coming from the caller
			// instead of the stream.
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
		        			instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
			return instance;
		}
		public byte[] ToBytes()
		{
			return SerializeToBytes(this);
		}
		
		public static void Serialize(global::System.IO.Stream stream, UnsubscribeInterestAreaResponse instance)
		{
			// The shared scratch stream is returned to the stack after the optional field, on both
			// the written and the skipped path.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
		
			if (instance.Error != null)
			{
				stream.WriteByte((byte)10);
				// Clears bytes from any earlier use of the pooled buffer so the written length
				// covers only this error record.
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
		
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UnsubscribeInterestAreaResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, UnsubscribeInterestAreaResponse instance)
		{
	        // The body is built as an array first so its length can be written ahead of it. For
	        // example, a 7-byte body becomes the prefix byte 7 followed by the 7 bytes.
	        byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
