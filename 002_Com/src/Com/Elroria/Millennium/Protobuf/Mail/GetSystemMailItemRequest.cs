/*
 * Carries one string, MailId, as protobuf field 1 and converts it to and from wire bytes with the
 * SilentOrbit ProtocolParser. The byte-array and parameterless readers build the instance or a
 * MemoryStream and then delegate to one of three stream loops: until end of stream,
 * varint-prefixed, or caller-sized. All writers end in Serialize, which refuses a null MailId.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
	//Required Fields: 1
	//Cyclic Dependencies: False
	[global::System.Serializable]
	public class GetSystemMailItemRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1; Serialize throws if it is null, while the readers leave it at its current value
		/// when the field is absent.
		/// </summary>
		public string MailId;
		
		public GetSystemMailItemRequest()
		{
		}

		#region IProtoBuf implementation
		/// <summary>
		/// Reads into this instance and returns it typed as IProtoBuf.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return GetSystemMailItemRequest.Deserialize(buffer, this);
		}
		public static GetSystemMailItemRequest Deserialize(global::System.IO.Stream stream)
		{
			GetSystemMailItemRequest instance = new GetSystemMailItemRequest();
			GetSystemMailItemRequest.Deserialize(stream, instance);
			return instance;
		}

		public static GetSystemMailItemRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetSystemMailItemRequest instance = new GetSystemMailItemRequest();
			GetSystemMailItemRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetSystemMailItemRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetSystemMailItemRequest instance = new GetSystemMailItemRequest();
			GetSystemMailItemRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetSystemMailItemRequest Deserialize(byte[] buffer)
		{
			GetSystemMailItemRequest instance = new GetSystemMailItemRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetSystemMailItemRequest.Deserialize(ms, instance);
			return instance;
		}

		public static GetSystemMailItemRequest Deserialize(byte[] buffer, GetSystemMailItemRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				GetSystemMailItemRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads until end of stream. Tag 10 (field 1, length-delimited) sets MailId, with a later
		/// occurrence overwriting an earlier one, and every other tag is decoded by ReadKey and
		/// skipped. An empty stream returns the instance unchanged.
		/// </summary>
		public static GetSystemMailItemRequest Deserialize(global::System.IO.Stream stream, GetSystemMailItemRequest instance)
		{

			int num;
			while (true)
			{
				num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				if (num == 10)
				{
					instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					continue;
				}
				global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
				// Field number 0 cannot occur in valid protobuf, so it signals that the reader has
				// lost its place in the stream.
				if (key.Field == 0u)
				{
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;

		}

		/// <summary>
		/// Reads a varint length, then fields up to that many bytes past the prefix. Hitting end of
		/// stream first throws EndOfStreamException, and overrunning the end throws after the loop.
		/// </summary>
		public static GetSystemMailItemRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetSystemMailItemRequest instance)
		{
			long num = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			num += stream.Position;

			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new global::System.IO.EndOfStreamException();
				}
				if (num2 != 10)
				{
					global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
					if (key.Field == 0u)
					{
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				}
			}

			// The last field's length carried the read past the declared end.
			if (stream.Position != num) 
				{
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
			return instance;
		}

		/// <summary>
		/// Same loop with the byte count given by the caller; a length of 0 reads nothing and
		/// returns the instance as it was.
		/// </summary>
		public static GetSystemMailItemRequest DeserializeLength(global::System.IO.Stream stream, int length, GetSystemMailItemRequest instance)
		{
			long num = (long)stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new global::System.IO.EndOfStreamException();
				}
				if (num2 != 10)
				{
					global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
					if (key.Field == 0u)
					{
						throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
					}
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
				}
				else
				{
					instance.MailId = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				}
			}
			if (stream.Position != num)
			{
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			}
			return instance;

		}

		public byte[] ToBytes()
		{ 
			return GetSystemMailItemRequest.SerializeToBytes(this);}
		
		/// <summary>
		/// Emits exactly one field: 0x0a, then the UTF-8 byte count, then the bytes, so MailId
		/// "abc" becomes 0x0a 0x03 'a' 'b' 'c'.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetSystemMailItemRequest instance)
		{
			// The stack entry is taken here and pushed back at the end, keeping the shared stack
			// the same size for other serializers.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

			if(instance.MailId == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("MailId is required by the proto specification.");
			stream.WriteByte(0x0a);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MailId));

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		/// <summary>
		/// Builds the message in a private MemoryStream and returns a new array of its bytes.
		/// </summary>
		public static byte[] SerializeToBytes(GetSystemMailItemRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Prefixes the serialized bytes with their varint count so that DeserializeLengthDelimited
		/// knows where this message stops.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetSystemMailItemRequest instance)
		{
			byte[] buffer = GetSystemMailItemRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion
	}
	
}
