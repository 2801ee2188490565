/*
 * Carries one string in protobuf field 1 and two ints in fields 2 and 3, and converts them to and
 * from protobuf wire bytes with the SilentOrbit ProtocolParser helpers. Every reader funnels into
 * one of three stream loops. Deserialize reads until the stream ends, DeserializeLengthDelimited
 * first reads a varint byte count, and DeserializeLength takes the count from the caller. The
 * byte-array and parameterless overloads only create the instance or wrap the buffer in a
 * MemoryStream. On the writing side, ToBytes and SerializeLengthDelimited both go through
 * SerializeToBytes, which runs Serialize on a fresh MemoryStream.
 */
namespace Com.Elroria.Millennium.Protobuf.Base
{
	//Required Fields: 1, 2, 3
	//Cyclic Dependencies: False
	[global::System.Serializable]
	public class GetUniqueStringForAllianceColumnCheatRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{

		/// <summary>
		/// Field 1, sent as a length-prefixed UTF-8 string; Serialize throws if it is null, while
		/// the readers leave it null when field 1 never appears.
		/// </summary>
		public string Type;

		/// <summary>
		/// Field 2, written as a varint of the value widened to ulong, so a negative value such as
		/// -1 takes the sign-extended 64-bit form and comes back as -1 through the (int) cast that
		/// keeps the low 32 bits.
		/// </summary>
		public int LengthMin;

		/// <summary>
		/// Field 3, encoded the same way as LengthMin.
		/// </summary>
		public int LengthMax;
		
		public GetUniqueStringForAllianceColumnCheatRequest()
		{
		}

		#region IProtoBuf implementation
		/// <summary>
		/// Fills this existing instance from the buffer instead of allocating a new one, and hands
		/// it back typed as IProtoBuf.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return GetUniqueStringForAllianceColumnCheatRequest.Deserialize(buffer, this);
		}
		public static GetUniqueStringForAllianceColumnCheatRequest Deserialize(global::System.IO.Stream stream)
		{
			GetUniqueStringForAllianceColumnCheatRequest instance = new GetUniqueStringForAllianceColumnCheatRequest();
			GetUniqueStringForAllianceColumnCheatRequest.Deserialize(stream, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetUniqueStringForAllianceColumnCheatRequest instance = new GetUniqueStringForAllianceColumnCheatRequest();
			GetUniqueStringForAllianceColumnCheatRequest.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatRequest DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetUniqueStringForAllianceColumnCheatRequest instance = new GetUniqueStringForAllianceColumnCheatRequest();
			GetUniqueStringForAllianceColumnCheatRequest.DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// The MemoryStream spans the whole buffer, so every byte of it is parsed as one message.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatRequest Deserialize(byte[] buffer)
		{
			GetUniqueStringForAllianceColumnCheatRequest instance = new GetUniqueStringForAllianceColumnCheatRequest();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetUniqueStringForAllianceColumnCheatRequest.Deserialize(ms, instance);
			return instance;
		}

		public static GetUniqueStringForAllianceColumnCheatRequest Deserialize(byte[] buffer, GetUniqueStringForAllianceColumnCheatRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				GetUniqueStringForAllianceColumnCheatRequest.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads tag bytes until ReadByte returns -1, so the stream must hold exactly this message;
		/// anything after it would be parsed as more fields. Each tag byte is (field number
		/// &lt;&lt; 3) | wire type: 10 is field 1 length-delimited, 16 is field 2 varint, 24 is
		/// field 3 varint. A repeated tag overwrites the earlier value, and absent fields keep
		/// whatever the instance already held.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatRequest Deserialize(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatRequest instance)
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
					if (num != 16)
					{
						if (num != 24)
						{
							// Any other tag goes to ReadKey, which decodes the full key starting
							// from this first byte so that SkipKey can move past an unknown
							// field's payload.
							global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
							// Field number 0 is never valid in protobuf, so seeing it means the
							// reader has lost its place in the stream.
							if (key.Field == 0u)
							{
								throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
							}
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						}
						else
						{
							instance.LengthMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						}
					}
					else
					{
						instance.LengthMin = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					}
				}
				else
				{
					instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				}
			}

			return instance;

		}

		/// <summary>
		/// Reads a varint byte count, then parses fields until the position reaches the position
		/// after the prefix plus that count; a prefix of 5 that leaves the stream at position 1
		/// gives an end of 6.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatRequest DeserializeLengthDelimited(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatRequest instance)
		{
			long num = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 != 10)
				{
					if (num2 != 16)
					{
						if (num2 != 24)
						{
							// Running out of bytes before the declared end is an error here,
							// unlike the plain Deserialize, where end of stream is the normal
							// stop.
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
							instance.LengthMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						}
					}
					else
					{
						instance.LengthMin = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					}
				}
				else
				{
					instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
				}
			}

			// The loop exits once the position reaches or passes the end; passing it means the
			// last field ran beyond the declared length.
			if (stream.Position != num) 
				{
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
				}
			return instance;
		}

		/// <summary>
		/// Same field loop as DeserializeLengthDelimited, but the byte count comes from the caller
		/// and no prefix is read.
		/// </summary>
		public static GetUniqueStringForAllianceColumnCheatRequest DeserializeLength(global::System.IO.Stream stream, int length, GetUniqueStringForAllianceColumnCheatRequest instance)
		{
			long num = (long)stream.Position + length;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 != 10)
				{
					if (num2 != 16)
					{
						if (num2 != 24)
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
							instance.LengthMax = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
						}
					}
					else
					{
						instance.LengthMin = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
					}
				}
				else
				{
					instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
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
			return GetUniqueStringForAllianceColumnCheatRequest.SerializeToBytes(this);}
		
		/// <summary>
		/// All three fields are always written in field order, even when the ints are zero: a zero
		/// LengthMin still costs the two bytes 0x10 0x00.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatRequest instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

			if(instance.Type == null)
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Type is required by the proto specification.");
			// 0x0a tags field 1 as length-delimited, and WriteBytes puts the UTF-8 byte count
			// before the bytes, so "é" goes out as a count of 2 rather than 1.
			stream.WriteByte(0x0a);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Type));
			// 0x10 and 0x18 are the varint tags for fields 2 and 3, the same 16 and 24 the readers
			// test for.
			stream.WriteByte(0x10);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LengthMin);
			stream.WriteByte(0x18);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LengthMax);

			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		/// <summary>
		/// Builds the message in a private MemoryStream and returns its contents as a new array.
		/// </summary>
		public static byte[] SerializeToBytes(GetUniqueStringForAllianceColumnCheatRequest instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Writes a varint byte count followed by the message, the framing
		/// DeserializeLengthDelimited reads back; serializing to an array first is what makes the
		/// count known before anything is written.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetUniqueStringForAllianceColumnCheatRequest instance)
		{
			byte[] buffer = GetUniqueStringForAllianceColumnCheatRequest.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion
	}
	
}
