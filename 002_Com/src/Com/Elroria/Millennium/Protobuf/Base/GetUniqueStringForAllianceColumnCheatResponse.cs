/*
 * Holds an optional nested ErrorMessage as protobuf field 1 and an optional string as field 2, and
 * converts them to and from wire bytes with the SilentOrbit ProtocolParser. Whole-stream,
 * varint-prefixed and caller-sized readers share one tag loop. The nested error is always read
 * through ErrorMessage.DeserializeLengthDelimited, so its bytes must carry their own length
 * prefix. Serialize measures the nested error in a scratch stream taken from ProtocolParser.Stack
 * so that it can emit the length before the body, and then returns that stream to the stack.
 */
namespace Com.Elroria.Millennium.Protobuf.Base
{
	//Cyclic Dependencies: False
	[global::System.Serializable]
	public class GetUniqueStringForAllianceColumnCheatResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, embedded as a length-prefixed ErrorMessage; when it is null the field is left
		/// out on writing.
		/// </summary>
		public ErrorMessage Error;
		/// <summary>
		/// Field 2, a UTF-8 string, likewise omitted when null.
		/// </summary>
		public string UniqueString;
		
		public GetUniqueStringForAllianceColumnCheatResponse()
		{

		}

		#region IProtoBuf implementation
		/// <summary>
		/// Reads into this instance, so fields already set and not present in the buffer keep their
		/// values.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return GetUniqueStringForAllianceColumnCheatResponse.Deserialize(buffer, this);
		}
		public static GetUniqueStringForAllianceColumnCheatResponse Deserialize(global::System.IO.Stream stream)
		{
			GetUniqueStringForAllianceColumnCheatResponse instance = new GetUniqueStringForAllianceColumnCheatResponse();
			GetUniqueStringForAllianceColumnCheatResponse.Deserialize(stream, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetUniqueStringForAllianceColumnCheatResponse instance = new GetUniqueStringForAllianceColumnCheatResponse();
			GetUniqueStringForAllianceColumnCheatResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetUniqueStringForAllianceColumnCheatResponse instance = new GetUniqueStringForAllianceColumnCheatResponse();
			GetUniqueStringForAllianceColumnCheatResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatResponse Deserialize(byte[] buffer)
		{
			GetUniqueStringForAllianceColumnCheatResponse instance = new GetUniqueStringForAllianceColumnCheatResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetUniqueStringForAllianceColumnCheatResponse.Deserialize(ms, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatResponse Deserialize(byte[] buffer, GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				GetUniqueStringForAllianceColumnCheatResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Tag 10 is field 1 and tag 18 is field 2, both length-delimited. Reading stops at end of
		/// stream, unknown fields are skipped, and field number 0 throws.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatResponse Deserialize(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				if (num != 10)
				{
					if (num != 18)
					{
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						if (key.Field == 0u)
						{
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
					else
					{
						instance.UniqueString = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					}
				}
				else
				{
					// A second occurrence of field 1 merges into the existing ErrorMessage instead
					// of replacing it, following protobuf's rule for repeated embedded messages; a
					// repeated field 2 simply overwrites the string.
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
				}
			}

			return instance;

		}

		/// <summary>
		/// The end position is the varint prefix plus the position after reading it, and each
		/// nested read must finish inside that window or the check after the loop throws.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			long num = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 != 10)
				{
					if (num2 != 18)
					{
						// End of stream inside the declared length means truncated input, so it
						// throws rather than returning a partial object.
						if (num2 == -1)
						{
							throw new global::System.IO.EndOfStreamException();
						}
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
						if (key.Field == 0u)
						{
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
					else
					{
						instance.UniqueString = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					}
				}
				else
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
				}
			}

			// Passing the end means the last field's own length reached beyond the outer one.
			if (stream.Position != num) 
				{
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
			return instance;
		}

		/// <summary>
		/// The caller supplies the byte count with no prefix consumed: length 12 starting at
		/// position 40 reads up to position 52.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatResponse DeserializeLength(global::System.IO.Stream stream, int length, GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			long num = (long)stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 != 10)
				{
					if (num2 != 18)
					{
						if (num2 == -1)
						{
							throw new global::System.IO.EndOfStreamException();
						}
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num2, stream);
						if (key.Field == 0u)
						{
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					}
					else
					{
						instance.UniqueString = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
					}
				}
				else
				{
					if (instance.Error == null)
					{
						instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
					}
					else
					{
						ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
					}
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
			return GetUniqueStringForAllianceColumnCheatResponse.SerializeToBytes(this);}
		
		/// <summary>
		/// Fields are written only when non-null, so an instance with both fields null serializes
		/// to zero bytes and reads back with both still null.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			// Scratch stream borrowed from the shared stack and pushed back at the end, so that
			// nested serializers can borrow their own.
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			uint num;
			if (instance.Error != null)
			{
				stream.WriteByte(0x0a);
				// Cleared first because the borrowed stream is reused and may still hold earlier
				// bytes. The error is serialized into it only to learn its size; the size and then
				// the bytes follow the 0x0a tag, so a 7-byte ErrorMessage becomes 0x0a, 0x07 and
				// those 7 bytes.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				num = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
				msField.WriteTo(stream);
			}
			if (instance.UniqueString != null)
			{
				// 0x12 is field 2, length-delimited; WriteBytes puts the UTF-8 byte count before
				// the bytes.
				stream.WriteByte(0x12);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.UniqueString));
			}

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Varint length followed by the message, the format this type's DeserializeLengthDelimited
		/// expects, for example when the response is embedded in another message.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatResponse instance)
		{
			byte[] buffer = GetUniqueStringForAllianceColumnCheatResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion
	}
	
}
