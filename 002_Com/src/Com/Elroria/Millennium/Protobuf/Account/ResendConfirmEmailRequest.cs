/*
 * Carries a request message with no fields of its own, read from and written to the protocol
 * buffer wire format. Every Deserialize overload ends in one of two loops: Deserialize reads until
 * the stream ends, while DeserializeLength stops at a byte limit; the length-delimited forms read
 * a varint length first and then hand off to DeserializeLength. Unknown fields are skipped rather
 * than rejected, so a payload carrying extra fields still parses. Serialize writes no bytes, so
 * ToBytes yields an empty array.
 */
namespace Com.Elroria.Millennium.Protobuf.Account
{
	[global::System.Serializable]
	public class ResendConfirmEmailRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Parses the buffer into this same object and returns it, so the caller gets back the
		/// instance it called on.
		/// </summary>
		public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize (buffer, this); }

		public static ResendConfirmEmailRequest Deserialize (global::System.IO.Stream stream)
		{
			var instance = new ResendConfirmEmailRequest();
			Deserialize(stream, instance);
			return instance;
		}

		public static ResendConfirmEmailRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			var instance = new ResendConfirmEmailRequest();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ResendConfirmEmailRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			var instance = new ResendConfirmEmailRequest();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static ResendConfirmEmailRequest Deserialize(byte[] buffer)
		{
			var instance = new ResendConfirmEmailRequest();
			// The MemoryStream is disposed once parsing ends; the returned instance does not
			// depend on it.
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ResendConfirmEmailRequest Deserialize(byte[] buffer, ResendConfirmEmailRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ResendConfirmEmailRequest Deserialize(global::System.IO.Stream stream, ResendConfirmEmailRequest instance)
		{
			while (true)
			{
				// ReadByte returns -1 only at end of stream, which is the normal end of a message
				// read without a length bound.
				int key_byte = stream.ReadByte();
				if (key_byte == -1)
					break;

				// ReadKey takes the key byte already read and pulls any further varint bytes to
				// split out the field number and wire type.
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key_byte, stream);
				switch (key.Field)
				{
					// Field number 0 is not valid in protobuf, so it signals corrupt or misaligned
					// input.
					case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					default:
						// SkipKey uses the wire type to step over the value, leaving the stream
						// positioned on the next key.
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static ResendConfirmEmailRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ResendConfirmEmailRequest instance)
		{
			long len = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)len, instance);
		}

		public static ResendConfirmEmailRequest DeserializeLength(global::System.IO.Stream stream, int length, ResendConfirmEmailRequest instance)
		{
			// Needs a stream that reports Position; for example, at Position 5 with length 3 the
			// loop must stop at exactly 8.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					// Landing past the limit means a field ran across the end of the declared
					// length.
					if (stream.Position == limit)
						break;
					else
						throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}

				int key_byte = stream.ReadByte();
				// Running out of input inside a declared length is an error, unlike the unbounded
				// Deserialize, which treats it as the end.
				if (key_byte == -1)
					throw new global::System.IO.EndOfStreamException();

				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key_byte, stream);
				switch (key.Field)
				{
					case 0: throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					default:
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}
		public byte[] ToBytes() { return SerializeToBytes(this); }

		#region Generated Serialize methods 
		public static void Serialize(global::System.IO.Stream stream, ResendConfirmEmailRequest instance)
		{

			// The scratch stream is taken from the shared ProtocolParser.Stack and pushed straight
			// back, keeping pops and pushes paired; no bytes reach the output.
			var msField_tmp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_tmp);
		}
		#endregion
		
		public static byte[] SerializeToBytes(ResendConfirmEmailRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResendConfirmEmailRequest instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			// With an empty body this writes only a varint length of 0 and no payload.
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
	}
	
}
