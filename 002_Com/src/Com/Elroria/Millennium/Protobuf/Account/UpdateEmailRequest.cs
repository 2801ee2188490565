/*
 * Holds one nested email-and-password record as protobuf field 1 and converts it to and from the
 * wire format. Every reader feeds one of three loops that share the same field switch and differ
 * only in where the message ends: at the end of the stream, after a varint length read first, or
 * after a byte count the caller supplies. Writing goes through Serialize, which borrows a scratch
 * MemoryStream from ProtocolParser.Stack to measure the nested record before writing its length.
 * Serializing needs UpdatedEmail to be set, but reading never checks that field 1 arrived.
 */
namespace Com.Elroria.Millennium.Protobuf.Account {

	[global::System.Serializable]
	public class UpdateEmailRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {

		/// <summary>
		/// Written as field 1. Serialize throws when it is null, yet a decoded message that lacks
		/// field 1 leaves it null.
		/// </summary>
		public global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData UpdatedEmail;

		public UpdateEmailRequest() {}
		
		/// <summary>
		/// Decodes into this same object, so field 1 in the buffer merges into an UpdatedEmail
		/// already present instead of replacing it.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return Deserialize(buffer, this);
		}

		public static UpdateEmailRequest Deserialize(global::System.IO.Stream stream)
		{
			UpdateEmailRequest instance = new UpdateEmailRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static UpdateEmailRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			UpdateEmailRequest instance = new UpdateEmailRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static UpdateEmailRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			UpdateEmailRequest instance = new UpdateEmailRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		public static UpdateEmailRequest Deserialize(byte[] buffer)
		{
			UpdateEmailRequest instance = new UpdateEmailRequest();
			// Wrapping the array in a MemoryStream makes the array's end the message's end, which
			// the stream loop treats as a normal finish.
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static UpdateEmailRequest Deserialize(byte[] buffer, UpdateEmailRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static UpdateEmailRequest Deserialize(global::System.IO.Stream stream, UpdateEmailRequest instance)
		{
			// Runs until ReadByte returns -1, so the stream must hold exactly one message; any
			// bytes after it would be read as more fields.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// 10 is field 1 with wire type 2 ((1 << 3) | 2), the one-byte key of the
					// length-delimited nested record. A second occurrence merges into the existing
					// object instead of allocating a new one.
					case 10:
		        		if (instance.UpdatedEmail == null)
		        			instance.UpdatedEmail = global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.DeserializeLengthDelimited(stream, instance.UpdatedEmail);
						continue;
					default:
						// Any other byte starts the key of an unknown or differently typed field.
						// The full varint key is decoded and its payload skipped, so extra fields
						// are tolerated. Field number 0 is never valid and marks a corrupt stream.
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
		
			return instance;
		}

		public static UpdateEmailRequest DeserializeLengthDelimited(global::System.IO.Stream stream, UpdateEmailRequest instance)
		{
			// The varint gives the body size, and adding the position after it yields an absolute
			// end offset. For example, a prefix 5 read at offset 0 leaves Position 1, so the limit
			// is 6. The stream must support Position.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message. Overshooting means a field
				// claimed bytes past the boundary, and the stream ending early inside the body is
				// also an error here.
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
		        		if (instance.UpdatedEmail == null)
		        			instance.UpdatedEmail = global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.DeserializeLengthDelimited(stream, instance.UpdatedEmail);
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

		public static UpdateEmailRequest DeserializeLength(global::System.IO.Stream stream, int length, UpdateEmailRequest instance)
		{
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
		        		if (instance.UpdatedEmail == null)
		        			instance.UpdatedEmail = global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.DeserializeLengthDelimited(stream);
						else
							global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.DeserializeLengthDelimited(stream, instance.UpdatedEmail);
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
		
		public static void Serialize(global::System.IO.Stream stream, UpdateEmailRequest instance)
		{
			// The scratch buffer lets the nested record be measured before its length is written.
			// It goes back on the stack at the end.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
		
			if(instance.UpdatedEmail == null)
				throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("UpdatedEmail is required by the proto specification.");
			stream.WriteByte((byte)10);
			// The reused buffer may hold bytes from an earlier use, so clearing it makes the
			// written length count only this record.
			msField.SetLength(0);
			global::Com.Elroria.Millennium.Protobuf.Account.EmailPasswordData.Serialize(msField, instance.UpdatedEmail);
			uint length = (uint)msField.Length;
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
			msField.WriteTo(stream);
		
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(UpdateEmailRequest instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(global::System.IO.Stream stream, UpdateEmailRequest instance)
		{
	        // The whole body is serialized first because its byte count must precede it. For
	        // example, a 12-byte body is written as the prefix byte 12 followed by those 12 bytes.
	        byte[] buffer = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
