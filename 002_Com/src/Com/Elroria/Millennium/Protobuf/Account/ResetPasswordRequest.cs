/*
 * Holds one email string as a protocol buffer message and converts it to and from bytes using the
 * SilentOrbit runtime. Every deserialize overload either creates an instance or fills a given one,
 * then runs one of three read loops: until the stream ends, over a region sized by a varint length
 * prefix, or over a length the caller supplies. Serialization writes the field tag and the UTF-8
 * text, and SerializeLengthDelimited puts the byte count in front of that output. When reading,
 * fields other than Email are skipped rather than rejected.
 */
namespace Com.Elroria.Millennium.Protobuf.Account
{
  [global::System.Serializable]
  public class ResetPasswordRequest : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Must be non-null to serialize, but stays null after deserializing input that has no field 1.
    /// </summary>
    public string Email;

    public ResetPasswordRequest() {
    }

    /// <summary>
    /// Fills this instance in place rather than building a new one, and returns it as the interface
    /// type.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) { return Deserialize(buffer, this); }
    public static ResetPasswordRequest Deserialize(global::System.IO.Stream stream)
    {
      var instance = new ResetPasswordRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static ResetPasswordRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      var instance = new ResetPasswordRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static ResetPasswordRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      var instance = new ResetPasswordRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static ResetPasswordRequest Deserialize(byte[] buffer)
    {
      var instance = new ResetPasswordRequest();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static ResetPasswordRequest Deserialize(byte[] buffer, ResetPasswordRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    /// <summary>
    /// The loop stops only when ReadByte returns -1, so anything after the message in the stream is
    /// read as part of it. If field 1 appears more than once, the last value wins. An empty stream
    /// leaves the instance unchanged.
    /// </summary>
    public static ResetPasswordRequest Deserialize(global::System.IO.Stream stream, ResetPasswordRequest instance)
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        // Tag byte 10 is field 1 shifted left by 3 (8) plus wire type 2 (length-delimited), which
        // is the only encoding written for Email.
        switch (keyByte)
        {
          case 10:
            instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            // Other tags, including keys longer than one byte, are parsed in full so that SkipKey
            // can step over their payload. Field number 0 cannot be valid, so it is reported as a
            // corrupt stream.
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }

    public static ResetPasswordRequest DeserializeLengthDelimited(global::System.IO.Stream stream, ResetPasswordRequest instance)
    {
      // The prefix is turned into an absolute end position, so the stream must support Position.
      // For example, a prefix of 5 read with the stream at position 1 gives a limit of 6.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing past the limit means a field ran across the message boundary, which is treated
        // as an error, not a normal stop.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        // Inside a declared length, running out of data is an error, unlike the unbounded
        // Deserialize above.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();

        switch (keyByte)
        {
          case 10:
            instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }

    public static ResetPasswordRequest DeserializeLength(global::System.IO.Stream stream, int length, ResetPasswordRequest instance)
    {
      // Same bounded loop as the length-delimited reader, but the caller supplies the length
      // instead of a prefix in the stream.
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
            instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            continue;
          default:
          {
            var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
          }
        }
      }
      return instance;
    }

    public byte[] ToBytes() { return SerializeToBytes(this); }
    public static void Serialize(global::System.IO.Stream stream, ResetPasswordRequest instance)
    {
      var msField_ReusableMemoryStream = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      // Null fails before anything is written. An empty string is allowed and is written as tag 10
      // followed by length 0.
      if (instance.Email == null)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Email is required by the proto specification.");
      stream.WriteByte(10);
      // The UTF-8 bytes are written with their length in front, which is the form ReadString
      // expects. For example, "a@b" becomes 10, 3, and then three bytes.
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Email));
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField_ReusableMemoryStream);
    }

    public static byte[] SerializeToBytes(ResetPasswordRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, ResetPasswordRequest instance)
    {
      // The body is built in a separate array first because its length must be known before the
      // prefix can be written.
      byte[] data = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
      stream.Write(data, 0, data.Length);
    }
  }

}
