/*
 * Reads and writes a reply-mail response in protobuf wire format. Its single optional field, Error
 * (field 1), is a nested message carried with a length prefix. The new-instance and byte-array
 * Deserialize overloads and ToObject all call one of three stream readers. Those readers differ
 * only in where they stop: at end of stream, at a varint length prefix read from the stream, or at
 * a caller-given length. Serialize writes the tag and the nested bytes, SerializeToBytes wraps it
 * in a fresh MemoryStream, and SerializeLengthDelimited puts that array's length in front of it.
 */
namespace Com.Elroria.Millennium.Protobuf.Mail
{
  #region Messages
  [global::System.Serializable]
  public class ReplyPlayerMailResponse : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Stays null when field 1 never appears in the input. Serialize writes nothing for it while it
    /// is null, so a response without an error encodes to zero bytes.
    /// </summary>
    public ErrorMessage Error;

/// <summary>Default constructor</summary>
public ReplyPlayerMailResponse() {
}

/// <summary>Deserialize using instance</summary>
public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
	// Fills this object instead of a new one and reads the whole buffer. An Error already present
	// is filled in place, not replaced.
	return Deserialize(buffer, this);
}

/// <summary>Deserialize the stream into a new ReplyPlayerMailResponse</summary>
public static ReplyPlayerMailResponse Deserialize(global::System.IO.Stream stream)
{
	var instance = new ReplyPlayerMailResponse();
	ReplyPlayerMailResponse.Deserialize(stream, instance);
	return instance;
}

/// <summary>Deserialize LengthDelimited data</summary>
public static ReplyPlayerMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream)
{
	var instance = new ReplyPlayerMailResponse();
	ReplyPlayerMailResponse.DeserializeLengthDelimited(stream, instance);
	return instance;
}

public static ReplyPlayerMailResponse DeserializeLength(global::System.IO.Stream stream, int length)
{
	var instance = new ReplyPlayerMailResponse();
	ReplyPlayerMailResponse.DeserializeLength(stream, length, instance);
	return instance;
}

/// <summary>Deserialize from a buffer</summary>
public static ReplyPlayerMailResponse Deserialize(byte[] buffer)
{
	var instance = new ReplyPlayerMailResponse();
	using (var ms = new global::System.IO.MemoryStream(buffer))
		ReplyPlayerMailResponse.Deserialize(ms, instance);
	return instance;
}

public static ReplyPlayerMailResponse Deserialize(byte[] buffer, ReplyPlayerMailResponse instance)
{
	using (var ms = new global::System.IO.MemoryStream(buffer))
		ReplyPlayerMailResponse.Deserialize(ms, instance);
	return instance;
}

/// <summary>Deserialize the stream into a new or existing instance</summary>
public static ReplyPlayerMailResponse Deserialize(global::System.IO.Stream stream, ReplyPlayerMailResponse instance)
{
	// Runs until ReadByte reports end of stream (-1), so the stream must hold exactly this one
	// message; any bytes after it would be parsed as more fields.
	while (true)
	{
		var key = stream.ReadByte();
		if (key == -1)
			break;
		switch (key)
		{
			// Tag byte 10 is (field 1 << 3) | wire type 2, the length-delimited form. An existing
			// Error object is passed down and filled in place instead of being replaced.
			case 10:
				// reading field 1 Error as default, reference type
				if (instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else 
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
				continue;
			default:
				// Any other first byte is a key this type does not handle. ReadKey finishes
				// decoding the varint key from this byte onward, and SkipKey then steps over its
				// value according to the wire type.
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}
public static ReplyPlayerMailResponse DeserializeLengthDelimited(global::System.IO.Stream stream, ReplyPlayerMailResponse instance)
{
	// ReadUInt32 runs before stream.Position is read, so the limit counts from just after the
	// length prefix. For example, a prefix byte of 5 read at position 3 leaves Position at 4 and
	// sets the limit to 9. The stream must support Position.
	long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
	while (true)
	{
		// Landing exactly on the limit ends the message. Going past it means a field ran across
		// the declared length, which is thrown as an error.
		if(stream.Position >= limit)
			if(stream.Position == limit)
				break;
			else
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
		var key = stream.ReadByte();
		switch (key)
		{
			case -1:
				// Inside a declared length, running out of bytes means truncated input, not a
				// normal end.
				throw new global::System.IO.EndOfStreamException();
			case 10:
				// reading field 1 Error as default, reference type
				if (instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else 
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
				continue;
			default:
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}

public static ReplyPlayerMailResponse DeserializeLength(global::System.IO.Stream stream, int length, ReplyPlayerMailResponse instance)
{
	// Same loop as the length-delimited reader, but the caller supplies the byte count, so no
	// prefix is consumed from the stream.
	long limit = stream.Position + length;
	while (true)
	{
		if(stream.Position >= limit)
			if(stream.Position == limit)
				break;
			else
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
		var key = stream.ReadByte();
		switch (key)
		{
			case -1:
				throw new global::System.IO.EndOfStreamException();
			case 10:
				// reading field 1 Error as default, reference type
				if (instance.Error == null)
					instance.Error = ErrorMessage.DeserializeLengthDelimited(stream);
				else 
					ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
				continue;
			default:
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}

public byte[] ToBytes()
{
	return ReplyPlayerMailResponse.SerializeToBytes(this);
}
public static void Serialize(global::System.IO.Stream stream, ReplyPlayerMailResponse instance)
{
	// Borrowed scratch stream, used to measure the nested Error before its length prefix can be
	// written. It goes back onto the shared stack at the end.
	var MemoryStreamStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
	// Field 1, (field name: Error, property name: Error), default, 
	if(instance.Error != null)
	{
		// default
		stream.WriteByte(10);
		// Clears whatever an earlier user of the pooled stream left behind, so only this Error's
		// bytes are measured and copied.
		MemoryStreamStack.SetLength(0);
		ErrorMessage.Serialize(MemoryStreamStack, instance.Error);
		// The length prefix must come before the nested bytes, which is why Error is first
		// serialized into the scratch stream and only then copied out.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)MemoryStreamStack.Length);
		MemoryStreamStack.WriteTo(stream);
	}
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(MemoryStreamStack);
	}

public static byte[] SerializeToBytes(ReplyPlayerMailResponse instance)
{
	using (var ms = new global::System.IO.MemoryStream())
	{
		ReplyPlayerMailResponse.Serialize(ms, instance);
		return ms.ToArray();
	}
}

	public static void SerializeLengthDelimited(global::System.IO.Stream stream, ReplyPlayerMailResponse instance)
	{
		var data = ReplyPlayerMailResponse.SerializeToBytes(instance);
		// The whole message is serialized to an array first so its length is known. That length is
		// written as a varint prefix, which DeserializeLengthDelimited reads back.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
}
  #endregion

}
