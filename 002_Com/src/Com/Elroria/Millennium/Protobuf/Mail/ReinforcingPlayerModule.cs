/*
 * Carries a Stage number and a repeated list of PlayerModule entries as a protocol buffer message.
 * Each deserializer makes sure Players is a list. It reads key 8 as the Stage varint and appends
 * one PlayerModule per key 18. The three loops stop at end of stream, at a varint length prefix,
 * or at a length the caller passes in. Serialize always writes Stage first. It then writes each
 * player as a length-prefixed body staged in a scratch MemoryStream taken from
 * ProtocolParser.Stack and returned afterwards.
 */
#pragma warning disable CS1591, CS0612, CS0618, CS3021
namespace Com.Elroria.Millennium.Protobuf.Mail
{
 
[global::System.Serializable]
  public class ReinforcingPlayerModule : SilentOrbit.ProtocolBuffers.IProtoBuf
  {
    /// <summary>
    /// Field 1, a varint. It is written on every Serialize, including when it is 0.
    /// </summary>
    public int Stage;
    /// <summary>
    /// Field 2, repeated. A null or empty list writes nothing, and reading always leaves a non-null
    /// list.
    /// </summary>
    public global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Mail.PlayerModule> Players;

  #region IProtoBuf Members
  /// <summary>
  /// Merges into this object, so Stage is overwritten if present and players are appended to the
  /// existing list.
  /// </summary>
  public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer)
        {
            return Deserialize(buffer, this);
        }

  public static ReinforcingPlayerModule Deserialize(System.IO.Stream stream)
  {
    var instance = new ReinforcingPlayerModule();
    Deserialize(stream, instance);
    return instance;
  }

  public static ReinforcingPlayerModule DeserializeLengthDelimited(System.IO.Stream stream)
  {
    var instance = new ReinforcingPlayerModule();
    DeserializeLengthDelimited(stream, instance);
    return instance;
  }

  public static ReinforcingPlayerModule DeserializeLength(System.IO.Stream stream, int length)
  {
    var instance = new ReinforcingPlayerModule();
    DeserializeLength(stream, length, instance);
    return instance;
  }

  public static ReinforcingPlayerModule Deserialize(byte[] buffer)
  {
    var instance = new ReinforcingPlayerModule();
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }

  public static ReinforcingPlayerModule Deserialize(byte[] buffer, ReinforcingPlayerModule instance)
  {
    using (var ms = new System.IO.MemoryStream(buffer))
      Deserialize(ms, instance);
    return instance;
  }
  public static ReinforcingPlayerModule Deserialize(System.IO.Stream stream, ReinforcingPlayerModule instance)
  {
    // Created up front so that key 18 can append. An existing list keeps its entries.
    if(instance.Players == null)
      instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Mail.PlayerModule>();
    while (true)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        break;
      switch (keyByte)
      {
        case 8:
          // The varint is read as 64 bits and cut to int. In the default unchecked context, the
          // ten-byte encoding of -1 comes back as -1.
          instance.Stage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        case 18:
          // Key 18 is (2<<3)|2, meaning field 2, length-delimited. Players are added in wire
          // order.
          instance.Players.Add(Com.Elroria.Millennium.Protobuf.Mail.PlayerModule.DeserializeLengthDelimited(stream));
          continue;
        default:
          // Unknown fields, including ones with multi-byte keys, are skipped rather than rejected.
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

  public static ReinforcingPlayerModule DeserializeLengthDelimited(System.IO.Stream stream, ReinforcingPlayerModule instance)
  {
    if(instance.Players == null)
      instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Mail.PlayerModule>();
    // The limit is the prefix value plus the position after the prefix.
    long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
    limit += stream.Position;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      // Hitting the end of the stream before the limit is an error in this bounded loop.
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 8:
          instance.Stage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        case 18:
          instance.Players.Add(Com.Elroria.Millennium.Protobuf.Mail.PlayerModule.DeserializeLengthDelimited(stream));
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
  
    // An overrun past the limit means a nested player's length did not fit inside this message.
    if (stream.Position != limit)
      throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
    return instance;
  }

  public static ReinforcingPlayerModule DeserializeLength(System.IO.Stream stream, int length, ReinforcingPlayerModule instance)
  {
    if(instance.Players == null)
      instance.Players = new global::System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Mail.PlayerModule>();
    // Uses the caller's length instead of a prefix. For example, starting at 8 with length 20
    // stops at 28.
    long limit = stream.Position + length;
    while (stream.Position < limit)
    {
      int keyByte = stream.ReadByte();
      if (keyByte == -1)
        throw new System.IO.EndOfStreamException();
      switch(keyByte)
      {
        case 8:
          instance.Stage = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
        case 18:
          instance.Players.Add(Com.Elroria.Millennium.Protobuf.Mail.PlayerModule.DeserializeLengthDelimited(stream));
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

  public static void Serialize(System.IO.Stream stream, ReinforcingPlayerModule instance)
  {
    // Borrowed from the shared pool and pushed back after the loop.
    var ms = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();

    // instance.Stage always set 

    stream.WriteByte(8);
    // Key 8 is (1<<3)|0, meaning field 1, varint. The cast sign-extends, so -1 becomes
    // 0xFFFFFFFFFFFFFFFF and is written as ten bytes.
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Stage);
    if(instance.Players != null)
    {
      foreach(var element_player in instance.Players)
      {
        stream.WriteByte(18);
        // Cleared for each player because the scratch stream is shared across the loop and across
        // calls.
        ms.SetLength(0);
        Com.Elroria.Millennium.Protobuf.Mail.PlayerModule.Serialize(ms, element_player);
        // The body's length must be known before it is copied, since the varint length comes first
        // on the wire.
        var __len = (uint)ms.Length;
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, __len);
        ms.WriteTo(stream);
      }
    }

    SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(ms);
  }

  public static byte[] SerializeToBytes(ReinforcingPlayerModule instance)
  {
    using (var ms = new System.IO.MemoryStream())
    {
      Serialize(ms, instance);
      return ms.ToArray();
    }
  }

  /// <summary>
  /// Serializes to an array first so that its length can be written ahead of the body, matching
  /// DeserializeLengthDelimited.
  /// </summary>
  public static void SerializeLengthDelimited(System.IO.Stream stream, ReinforcingPlayerModule instance)
  {
    var bytes = SerializeToBytes (instance);
    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32 (stream, (uint)bytes.Length);
    stream.Write (bytes, 0, bytes.Length);
  }
  #endregion

}
}
#pragma warning restore CS1591, CS0612, CS0618, CS3021
