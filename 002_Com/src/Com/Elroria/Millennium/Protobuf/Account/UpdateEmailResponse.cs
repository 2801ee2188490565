/*
 * Carries an optional error record as protobuf field 1 and converts it to and from the wire
 * format. Three reading loops share one field switch and differ only in how they find the end: the
 * end of the stream, a leading varint length, or a length the caller passes in. Serialize writes
 * field 1 only when Error is set, so a response without an error encodes to zero bytes. It borrows
 * a scratch MemoryStream from ProtocolParser.Stack to measure the nested record and then returns
 * it.
 */
namespace Com.Elroria.Millennium.Protobuf.Account {

	[global::System.Serializable]
	public class UpdateEmailResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf {

		/// <summary>
		/// Null both when no field 1 was read and when none should be written. When set, it is
		/// emitted as a length-prefixed nested message.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

		public UpdateEmailResponse() {}
		
		/// <summary>
		/// Decodes into this object itself, so an Error already present is merged into rather than
		/// replaced.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static UpdateEmailResponse Deserialize(global::System.IO.Stream stream)
		{
			UpdateEmailResponse instance = new UpdateEmailResponse();
			Deserialize(stream, instance);
			return instance;
		}

		public static UpdateEmailResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			UpdateEmailResponse instance = new UpdateEmailResponse();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UpdateEmailResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			UpdateEmailResponse instance = new UpdateEmailResponse();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UpdateEmailResponse Deserialize(byte[] buffer)
		{
			UpdateEmailResponse instance = new UpdateEmailResponse();
			// The array's end becomes the end of the message, which the loop below accepts as
			// normal termination.
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static UpdateEmailResponse Deserialize(byte[] buffer, UpdateEmailResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UpdateEmailResponse Deserialize(global::System.IO.Stream stream, UpdateEmailResponse instance)
		{
			// Ends only at the end of the stream. An empty stream leaves Error null, which is the
			// decoded form of a response that carries no error.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// 10 is the single-byte key for field 1, wire type 2 ((1 << 3) | 2). A
					// repeated field 1 is merged into the existing Error.
					case 10:
		        		if (instance.Error == null)
		        			instance.Error = global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
						continue;
					default:
						// Other keys are decoded in full and their payloads skipped, so unknown
						// fields do not break parsing. A field number of 0 is never valid and is
						// treated as stream corruption.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
			return instance;
		}

		public static UpdateEmailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, UpdateEmailResponse instance)
		{
			// Turns the varint body size into an absolute end position. For example, a prefix 3
			// read from offset 10 leaves Position 11, so the limit is 14. The stream must report
			// Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit is the normal end. Passing it means a field ran
				// over the boundary, and hitting end of stream first throws instead of ending
				// quietly.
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

		public static UpdateEmailResponse DeserializeLength(global::System.IO.Stream stream, int length, UpdateEmailResponse instance)
		{
			// The caller has already consumed the length, so the limit is simply the current
			// position plus length.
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
		
		public static void Serialize(global::System.IO.Stream stream, UpdateEmailResponse instance)
		{
			// Taken before the null check and pushed back after it, so the stack is balanced
			// whether or not field 1 is written.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
		
			// Leaving the field out is how absence is encoded, matching the reader's null default.
			if (instance.Error != null)
			{
				stream.WriteByte((byte)10);
				// Truncates leftovers from earlier uses of the shared buffer so the length
				// reflects only this error record.
				msField.SetLength(0);
				global::Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(msField, instance.Error);
				uint length = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
				msField.WriteTo(stream);
			}
		
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UpdateEmailResponse instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, UpdateEmailResponse instance)
		{
	        // Serializing to an array first gives the length that must be written before the body.
	        // An instance with no Error has an empty body, written as the single prefix byte 0.
	        byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
