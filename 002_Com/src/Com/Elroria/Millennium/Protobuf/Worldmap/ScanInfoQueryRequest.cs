/*
 * Reads and writes a protocol buffer message with one varint field, number 1, holding a 64-bit
 * BaseId. Every Deserialize overload reaches one of three parse loops. These stop at end of
 * stream, at a varint length prefix, or at a length the caller gives. The byte-array and
 * length-delimited writers build on Serialize.
 */
namespace Com.Elroria.Millennium.Protobuf.Worldmap {
  [global::System.Serializable]
  public class ScanInfoQueryRequest : global::SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Stays 0 on a new instance when the input lacks it. Serialize writes it every time, even when
    /// it is 0.
    /// </summary>
    public long BaseId;
    public ScanInfoQueryRequest(){}
    /// <summary>
    /// Parses into this object. A BaseId in the buffer overwrites the current one; if the buffer
    /// has none, the current value stays.
    /// </summary>
    public global::SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }
    public static ScanInfoQueryRequest Deserialize(global::System.IO.Stream stream){
      var instance = new ScanInfoQueryRequest();
      Deserialize(stream, instance);
      return instance;
    }
    public static ScanInfoQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new ScanInfoQueryRequest();
      ScanInfoQueryRequest.DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ScanInfoQueryRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new ScanInfoQueryRequest();
      ScanInfoQueryRequest.DeserializeLength(stream, length, instance);
      return instance;
    }
    public static ScanInfoQueryRequest Deserialize(byte[] buffer)
    {
      var instance = new ScanInfoQueryRequest();
      using(var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    public static ScanInfoQueryRequest Deserialize(byte[] buffer, ScanInfoQueryRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads until ReadByte returns -1, so the remaining stream is taken as the whole message.
    /// </summary>
    public static ScanInfoQueryRequest Deserialize(global::System.IO.Stream stream, ScanInfoQueryRequest instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key byte 8 is field 1 with wire type 0 (1 << 3 | 0), a varint. The value is read as
          // unsigned and cast to long, so a negative id round-trips as its two's-complement bit
          // pattern. If the field repeats, the last value wins.
          case 8:
            instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
        }
          // Other keys, including multi-byte ones, are decoded and their values skipped, so
          // unknown fields are tolerated.
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          // Field 0 is never valid, so reaching it means the stream is corrupt or out of step.
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public static ScanInfoQueryRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ScanInfoQueryRequest instance)
    {
      // The varint prefix plus the current Position gives the absolute end offset, so the stream
      // must support Position.
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        if(stream.Position >= limit)
        {
          // Stopping past the limit means the last value ran beyond the declared length.
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // End of stream before the limit means the input is truncated.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
        }
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public static ScanInfoQueryRequest DeserializeLength(global::System.IO.Stream stream, int length, ScanInfoQueryRequest instance)
    {
      // Like the length-delimited loop, but the length comes from the caller rather than from a
      // prefix.
      long limit = stream.Position + length;
      while (true)
      {
        if(stream.Position >= limit)
        {
          if(stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.BaseId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
        }
          SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
      return instance;
    }
    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }
    public static void Serialize(global::System.IO.Stream stream, ScanInfoQueryRequest instance)
    {
      var ms = global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Field 1 has no default check, so it is always present in the output. For example, BaseId
      // 300 is written as 0x08, 0xAC, 0x02, and a negative value takes the full 10 varint bytes.
      stream.WriteByte(0x8);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.BaseId);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
    }
    /// <summary>
    /// Because BaseId is always written, the result is at least two bytes long: the key plus one
    /// varint byte.
    /// </summary>
    public static byte[] SerializeToBytes(ScanInfoQueryRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ScanInfoQueryRequest instance)
    {
      // The message is serialized to an array first so its exact length can be written as the
      // varint prefix.
      byte[] protobuf = ScanInfoQueryRequest.SerializeToBytes(instance);
      uint length = (uint)protobuf.Length;
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
      stream.Write(protobuf, 0, protobuf.Length);
    }
  }
}
