/*
 * Carries a registration result as a protocol buffer message: an optional nested ErrorMessage, a
 * required player name, a player id, and optional email and authentication token strings. Every
 * Deserialize overload ends in one of three loops, and they differ only in where they stop: at end
 * of stream, at a varint length prefix read from the stream, or at a length the caller passes in.
 * Serialize writes the fields in field-number order. To size the nested error, it borrows a
 * scratch MemoryStream from ProtocolParser.Stack before copying the bytes out. SerializeToBytes,
 * SerializeLengthDelimited, ToBytes and ToObject are thin wrappers over these paths.
 */
#pragma warning disable CS1591, CS0612, CS0618, CS3021
namespace Com.Elroria.Millennium.Protobuf.Account
{
 
[global::System.Serializable]
  public class RegisterResponse : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1. It stays null when its key never appears, and Serialize writes it only when it is
    /// non-null.
    /// </summary>
    public Com.Elroria.Millennium.Protobuf.ErrorMessage Error;

    /// <summary>
    /// Field 2 is required. Serialize throws ProtocolBufferException when it is null, so it must be
    /// set before any serialization.
    /// </summary>
    public string PlayerName;
    /// <summary>
    /// Field 3 is written on every Serialize, including when it is zero.
    /// </summary>
    public long PlayerId;

    /// <summary>
    /// Field 4. It is left out of the output when null, so null and absent read back the same.
    /// </summary>
    public string Email;

    /// <summary>
    /// Field 5. It is left out when null, like Email.
    /// </summary>
    public string AuthenticationToken;

  #region IProtoBuf Members
  /// <summary>
  /// Merges the buffer into this existing object, so any field the buffer lacks keeps its current
  /// value.
  /// </summary>
  public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

  /// <summary>
  /// Reads until the stream ends, so any bytes after the message are parsed as more fields of it.
  /// </summary>
  public static RegisterResponse Deserialize(System.IO.Stream stream)
  {
    var instance = new RegisterResponse();
    Deserialize(stream, instance);
    return instance;
  }

  public static RegisterResponse DeserializeLengthDelimited(System.IO.Stream stream)
  {
    var instance = new RegisterResponse();
    DeserializeLengthDelimited(stream, instance);
    return instance;
  }

  /// <summary>
  /// The caller gives the byte count, and no prefix is read. The stream must support Position.
  /// </summary>
  public static RegisterResponse DeserializeLength(System.IO.Stream stream, int length)
  {
    var instance = new RegisterResponse();
    DeserializeLength(stream, length, instance);
    return instance;
  }

  public static RegisterResponse Deserialize(byte[] buffer)
  {
    var instance = new RegisterResponse();
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }

  public static RegisterResponse Deserialize(byte[] buffer, RegisterResponse instance)
  {
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }
  /// <summary>
  /// Each key byte is field number shifted left three bits, OR'd with the wire type. For example,
  /// 10 is (1&lt;&lt;3)|2, meaning field 1, length-delimited, and 24 is (3&lt;&lt;3)|0, meaning
  /// field 3, varint.
  /// </summary>
  public static RegisterResponse Deserialize(System.IO.Stream stream, RegisterResponse instance)
  {
    while (true)
    {
      // A result of -1 between fields is the only normal exit from this loop.
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        break;
      switch (keyByte)
      {
        case 10:
          // A second field 1 merges into the existing ErrorMessage rather than replacing it.
          if(instance.Error == null)
            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        case 18:
          // When a scalar key repeats, the later value overwrites the earlier one.
          instance.PlayerName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        case 24:
          // The value is read as unsigned and cast back, so a negative id written through the
          // (ulong) cast in Serialize returns unchanged.
          instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        case 34:
          instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        case 42:
          instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        default:
          // Other keys, including multi-byte ones for field numbers above 15, are decoded by
          // ReadKey and then skipped by wire type rather than rejected.
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint fieldId = key.Field;
            if (fieldId == 0)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
      }
    }
  return instance;
  }

  public static RegisterResponse DeserializeLengthDelimited(System.IO.Stream stream, RegisterResponse instance)
  {
    // The prefix counts bytes from the position just after it. For example, a prefix of 12 that
    // ends at position 5 gives a limit of 17.
    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      // Running out before the limit means the prefix promised more bytes than exist, which is an
      // error here.
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 10:
          if(instance.Error == null)
            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        case 18:
          instance.PlayerName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        case 24:
          instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        case 34:
          instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        case 42:
          instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        default:
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
    }
  
    // A field whose body ran past the limit leaves Position beyond it. This check reports that
    // instead of silently eating the next message's bytes.
    if (stream.Position != limit)
      throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    return instance;
  }

  public static RegisterResponse DeserializeLength(System.IO.Stream stream, int length, RegisterResponse instance)
  {
    long limit = stream.Position + length;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 10:
          if(instance.Error == null)
            instance.Error = Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream);
          else
            Com.Elroria.Millennium.Protobuf.ErrorMessage.DeserializeLengthDelimited(stream, instance.Error);
          continue;
        case 18:
          instance.PlayerName = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        case 24:
          instance.PlayerId = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        case 34:
          instance.Email = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        case 42:
          instance.AuthenticationToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        default:
          SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
          uint field = key.Field;
          if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");

          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
          continue;
      }
    }
  
    if (stream.Position != limit)
        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");

    return instance;
  }

  public byte[] ToBytes()
        {
            return SerializeToBytes(this);
        }

  public static void Serialize(System.IO.Stream stream, RegisterResponse instance)
  {
    var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

    if(instance.Error != null)
    {
      stream.WriteByte(10);
      // The pooled stream may hold bytes from an earlier use, so it is cleared before use;
      // otherwise the length written below would be wrong.
      ms.SetLength(0);
      Com.Elroria.Millennium.Protobuf.ErrorMessage.Serialize(ms, instance.Error);
      // The nested body is built first so that its varint length can be written before the body is
      // copied out.
      var __len = (uint)ms.Length;
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __len);
      ms.WriteTo(stream);
    }

    if(instance.PlayerName == null)
    {
      throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("PlayerName is required by the proto specification.");
    }
    // instance.PlayerName always set 

    stream.WriteByte(18);
    // WriteBytes writes a length and then the UTF-8 bytes, which is the layout ReadString expects
    // for wire type 2.
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.PlayerName));
    
    // instance.PlayerId always set 

    stream.WriteByte(24);
    // A negative id becomes a ten-byte varint. For example, -1 casts to 0xFFFFFFFFFFFFFFFF, which
    // needs 64 bits at 7 bits per byte.
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);

    if(instance.Email != null)
    {
      stream.WriteByte(34);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Email));
    }

    if(instance.AuthenticationToken != null)
    {
      stream.WriteByte(42);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.AuthenticationToken));
    }

    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
  }

  /// <summary>
  /// Serializes into a fresh MemoryStream with no length prefix and copies the result out with
  /// ToArray.
  /// </summary>
  public static byte[] SerializeToBytes(RegisterResponse instance)
  {
    using (var ms = new System.IO.MemoryStream())
    {
      Serialize(ms, instance);
      return ms.ToArray();
    }
  }

  /// <summary>
  /// The whole body is built first because the length prefix has to come before it. The output is
  /// what DeserializeLengthDelimited reads.
  /// </summary>
  public static void SerializeLengthDelimited(System.IO.Stream stream, RegisterResponse instance)
  {
    var bytes = SerializeToBytes (instance);
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32 (stream, (uint)bytes.Length);
    stream.Write (bytes, 0, bytes.Length);
  }
  #endregion

}
}
#pragma warning restore CS1591, CS0612, CS0618, CS3021
