/*
 * Holds an optional nested SystemMailItem as field 1 and an optional ErrorMessage as field 2, both
 * embedded protobuf messages, and converts them to and from wire bytes with the SilentOrbit
 * ProtocolParser. Here the error is field 2, whereas in
 * GetUniqueStringForAllianceColumnCheatResponse it is field 1, so tags cannot be copied between
 * the two types. The readers share one tag loop that hands each nested message to that type's
 * DeserializeLengthDelimited. Serialize writes each present message through a scratch stream from
 * ProtocolParser.Stack so that its length is known first.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
	//Cyclic Dependencies: False
	[global::System.Serializable]
	public class GetSystemMailItemResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
	{
		/// <summary>
		/// Field 1; written only when non-null.
		/// </summary>
		public Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem SystemMailItem;

		/// <summary>
		/// Field 2; written only when non-null.
		/// </summary>
		public ErrorMessage Error;

		public GetSystemMailItemResponse()
		{

		}

		#region IProtoBuf implementation
		/// <summary>
		/// Reads into this instance, so a nested message already set is merged into rather than
		/// replaced.
		/// </summary>
		public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
		{
			return GetSystemMailItemResponse.Deserialize(buffer, this);
		}
		public static GetSystemMailItemResponse Deserialize(global::System.IO.Stream stream)
		{
			GetSystemMailItemResponse instance = new GetSystemMailItemResponse();
			GetSystemMailItemResponse.Deserialize(stream, instance);
			return instance;
		}

		public static GetSystemMailItemResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetSystemMailItemResponse instance = new GetSystemMailItemResponse();
			GetSystemMailItemResponse.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static GetSystemMailItemResponse DeserializeLength(global::System.IO.Stream stream, int length)
		{
			GetSystemMailItemResponse instance = new GetSystemMailItemResponse();
			GetSystemMailItemResponse.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static GetSystemMailItemResponse Deserialize(byte[] buffer)
		{
			GetSystemMailItemResponse instance = new GetSystemMailItemResponse();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				GetSystemMailItemResponse.Deserialize(ms, instance);
			return instance;
		}

		public static GetSystemMailItemResponse Deserialize(byte[] buffer, GetSystemMailItemResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream(buffer))
				GetSystemMailItemResponse.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Tag 10 is field 1 and tag 18 is field 2, both wire type 2. A repeated nested field
		/// merges into the object already held rather than replacing it, and the same holds when
		/// the caller passed an instance with these fields already set.
		/// </summary>
		public static GetSystemMailItemResponse Deserialize(global::System.IO.Stream stream, GetSystemMailItemResponse instance)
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
						// Unknown tags are decoded in full and skipped, so fields this type does
						// not know about pass through without error.
						global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)num, stream);
						if (key.Field == 0u)
						{
							throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
						}
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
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
				else
				{
					if (instance.SystemMailItem == null)
					{
						instance.SystemMailItem = Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.DeserializeLengthDelimited(stream, instance.SystemMailItem);
					}
				}
			}

			return instance;

		}

		/// <summary>
		/// The prefix gives this message's byte count. Nested readers consume their own prefixes
		/// inside it, and ending past the start plus that count throws after the loop.
		/// </summary>
		public static GetSystemMailItemResponse DeserializeLengthDelimited(global::System.IO.Stream stream, GetSystemMailItemResponse instance)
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
						// End of stream before the declared length is reached means truncated
						// input.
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
				else
				{
					if (instance.SystemMailItem == null)
					{
						instance.SystemMailItem = Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.DeserializeLengthDelimited(stream, instance.SystemMailItem);
					}
				}
			}
			// Passing the end means a nested message's length reached beyond this message's
			// length.
			if (stream.Position != num)
			{
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
			}
			return instance;


		}

		/// <summary>
		/// Same loop, but the caller gives the byte count and no prefix is read.
		/// </summary>
		public static GetSystemMailItemResponse DeserializeLength(global::System.IO.Stream stream, int length, GetSystemMailItemResponse instance)
		{
			long num = (long)stream.Position + (long)length;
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
				else
				{
					if (instance.SystemMailItem == null)
					{
						instance.SystemMailItem = Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.DeserializeLengthDelimited(stream);
					}
					else
					{
						Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.DeserializeLengthDelimited(stream, instance.SystemMailItem);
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
			return GetSystemMailItemResponse.SerializeToBytes(this);}
		
		/// <summary>
		/// Writes SystemMailItem before Error, in field order; with both fields null the output is
		/// empty.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetSystemMailItemResponse instance)
		{
			var msField = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
			uint num;
			if (instance.SystemMailItem != null)
			{
				stream.WriteByte(0x0a);
				// The scratch stream is cleared before each nested message; without this, Error's
				// measured length would also count the SystemMailItem bytes left from the step
				// before.
				msField.SetLength(0);
				Com.Elroria.Millennium.Protobuf.Mail.SystemMailItem.Serialize(msField, instance.SystemMailItem);
				num = (uint)msField.Length;
				// The length goes out as a varint between the tag and the copied body, which is
				// the form SystemMailItem.DeserializeLengthDelimited reads.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
				msField.WriteTo(stream);
			}
			if (instance.Error != null)
			{
				stream.WriteByte(0x12);
				// Cleared again for the same reason before the error is measured and copied after
				// the 0x12 tag.
				msField.SetLength(0);
				ErrorMessage.Serialize(msField, instance.Error);
				num = (uint)msField.Length;
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, num);
				msField.WriteTo(stream);
			}

			// Returns the borrowed stream so that the stack has the same number of entries as
			// before the call.
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
		}
		
		public static byte[] SerializeToBytes(GetSystemMailItemResponse instance)
		{
			using(var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
		/// <summary>
		/// Varint byte count followed by the message, the framing this type's
		/// DeserializeLengthDelimited expects.
		/// </summary>
		public static void SerializeLengthDelimited(global::System.IO.Stream stream, GetSystemMailItemResponse instance)
		{
			byte[] buffer = GetSystemMailItemResponse.SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
			stream.Write(buffer, 0, buffer.Length);
		}
		#endregion
	}
	
}
