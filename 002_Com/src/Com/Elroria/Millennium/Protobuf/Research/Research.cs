/*
 * Reads and writes a research record holding two int identifiers, fields 1 and 2, both carried as
 * varints in protobuf wire format. Three stream readers share one tag switch and differ only in
 * where they stop: end of stream, a varint length prefix, or a caller-given length. The buffer and
 * new-instance overloads and ToObject create or wrap a stream and call these readers. Serialize
 * writes both fields every time, zero included, and SerializeToBytes and SerializeLengthDelimited
 * build arrays and length-prefixed output on top of it.
 */
namespace Com.Elroria.Millennium.Protobuf.Research
{
  #region Messages
  [global::System.Serializable]
  public class Research : global::SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1. A negative value is written sign-extended as a 64-bit varint and restored by the
    /// (int) cast on read; for example, -1 travels as 0xFFFFFFFFFFFFFFFF.
    /// </summary>
    public int CharacteristicWodId;

    public int LevelWodId;

/// <summary>Default constructor</summary>
public Research() {
}

/// <summary>Deserialize using instance</summary>
public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
{
	// Parses the whole buffer into this object; a field missing from the buffer keeps its current
	// value.
	return Deserialize(buffer, this);
}

/// <summary>Deserialize the stream into a new Research</summary>
public static Research Deserialize(global::System.IO.Stream stream)
{
	var instance = new Research();
	Research.Deserialize(stream, instance);
	return instance;
}

/// <summary>Deserialize LengthDelimited data</summary>
public static Research DeserializeLengthDelimited(global::System.IO.Stream stream)
{
	var instance = new Research();
	Research.DeserializeLengthDelimited(stream, instance);
	return instance;
}

public static Research DeserializeLength(global::System.IO.Stream stream, int length)
{
	var instance = new Research();
	Research.DeserializeLength(stream, length, instance);
	return instance;
}

/// <summary>Deserialize from a buffer</summary>
public static Research Deserialize(byte[] buffer)
{
	var instance = new Research();
	using (var ms = new global::System.IO.MemoryStream(buffer))
		Research.Deserialize(ms, instance);
	return instance;
}

public static Research Deserialize(byte[] buffer, Research instance)
{
	using (var ms = new global::System.IO.MemoryStream(buffer))
		Research.Deserialize(ms, instance);
	return instance;
}

/// <summary>Deserialize the stream into a new or existing instance</summary>
public static Research Deserialize(global::System.IO.Stream stream, Research instance)
{
	while (true)
	{
		// Reads until end of stream, so the stream must hold only this message.
		var key = stream.ReadByte();
		if (key == -1)
			break;
		switch (key)
		{
			// 8 is (field 1 << 3) | wire type 0 (varint), and 16 is field 2 in the same form.
			case 8:
				instance.CharacteristicWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 16:
				instance.LevelWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			default:
				// Unknown keys are decoded from this first byte onward and their values skipped by
				// wire type. Field number 0 is rejected with an exception.
				var ReadKeyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				if(ReadKeyKey.Field == 0)
					throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, ReadKeyKey);
				continue;
		}
	}
	return instance;
}
public static Research DeserializeLengthDelimited(global::System.IO.Stream stream, Research instance)
{
	// ReadUInt32 runs before Position is read, so the limit counts from after the prefix. For
	// example, a prefix of 4 read at position 0 sets the limit to 5, which is room for two
	// one-byte keys with one-byte values.
	long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
	while (true)
	{
		// Arriving exactly at the limit ends the message. Going past it means a value crossed the
		// declared length, which is thrown as an error.
		if(stream.Position >= limit)
			if(stream.Position == limit)
				break;
			else
				throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
		var key = stream.ReadByte();
		switch (key)
		{
			case -1:
				// End of stream before the limit means the input was cut short.
				throw new global::System.IO.EndOfStreamException();
			case 8:
				instance.CharacteristicWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 16:
				instance.LevelWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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

public static Research DeserializeLength(global::System.IO.Stream stream, int length, Research instance)
{
	// The caller-supplied length takes the place of a prefix, so nothing is read before the loop.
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
			case 8:
				instance.CharacteristicWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
				continue;
			case 16:
				instance.LevelWodId = (int)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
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
	return Research.SerializeToBytes(this);
}
public static void Serialize(global::System.IO.Stream stream, Research instance)
{
	var MemoryStreamStack = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
	// Field 1, (field name: CharacteristicWodId, property name: CharacteristicWodId), required, 
		// type int32
		stream.WriteByte(8);
		// Both fields are written even when zero, each as a key byte followed by its varint. For
		// example, values 1 and 2 serialize to the bytes 08 01 10 02.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CharacteristicWodId);
// Field 2, (field name: LevelWodId, property name: LevelWodId), required, 
		// type int32
		stream.WriteByte(16);
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.LevelWodId);
	global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(MemoryStreamStack);
	}

public static byte[] SerializeToBytes(Research instance)
{
	using (var ms = new global::System.IO.MemoryStream())
	{
		Research.Serialize(ms, instance);
		// ToArray returns just the written bytes, which is what ToBytes and
		// SerializeLengthDelimited hand on.
		return ms.ToArray();
	}
}

	public static void SerializeLengthDelimited(global::System.IO.Stream stream, Research instance)
	{
		var data = Research.SerializeToBytes(instance);
		// The length prefix is taken from the finished array, matching what
		// DeserializeLengthDelimited reads before the fields.
		global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
}
  #endregion

}
