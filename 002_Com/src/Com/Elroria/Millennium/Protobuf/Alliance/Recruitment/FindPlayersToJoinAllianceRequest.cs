/*
 * Encodes and decodes a two-field protocol buffer message, an alliance id and an optional name
 * pattern, using the SilentOrbit parser helpers. Each static reader ends in one of three loops
 * that differ only in how the end of the message is found: end of stream, a varint length prefix,
 * or a length given by the caller. The other overloads create or wrap the input and hand it to
 * those loops. Serialize writes the fields in field-number order, and the byte-array and
 * length-prefixed writers build on it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::SilentOrbit.ProtocolBuffers;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
namespace Com.Elroria.Millennium.Protobuf.Alliance.Recruitment {
  #region Messages
  [global::System.Serializable]
  public class FindPlayersToJoinAllianceRequest : pb::IProtoBuf {
    /// <summary>
    /// Field 1. It is written on every serialize, even when zero. The long is cast to ulong for the
    /// varint, so a negative id is encoded in ten bytes and cast back to long on read.
    /// </summary>
    public long AllianceId;

    /// <summary>
    /// Field 2. Null is treated as absent and nothing is written for it, while an empty string is
    /// written as a zero-length value.
    /// </summary>
    public string PlayerNamePattern;

    public FindPlayersToJoinAllianceRequest() {}

    public byte[] ToBytes()
    {
      return SerializeToBytes(this);
    }

    /// <summary>
    /// Decodes into this object, not a new one, so any field missing from the buffer keeps its
    /// current value.
    /// </summary>
    public pb::IProtoBuf ToObject(byte[] buffer)
    {
      return Deserialize(buffer, this);
    }

    public static FindPlayersToJoinAllianceRequest Deserialize(global::System.IO.Stream stream)
    {
      FindPlayersToJoinAllianceRequest instance = new FindPlayersToJoinAllianceRequest();
      Deserialize(stream, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      FindPlayersToJoinAllianceRequest instance = new FindPlayersToJoinAllianceRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      FindPlayersToJoinAllianceRequest instance = new FindPlayersToJoinAllianceRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest Deserialize(byte[] buffer)
    {
      FindPlayersToJoinAllianceRequest instance = new FindPlayersToJoinAllianceRequest();
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest Deserialize(byte[] buffer, FindPlayersToJoinAllianceRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest Deserialize(global::System.IO.Stream stream, FindPlayersToJoinAllianceRequest instance)
    {
      // Reads until ReadByte reports end of stream, so everything left in the stream is taken as
      // this one message.
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        
        #region stream structure
        // Keys that fit in one byte are matched directly: 8 is field 1 as a varint (1<<3|0) and 18
        // is field 2 as length-delimited (2<<3|2). Any other byte goes to default, including a
        // known field number sent with a different wire type.
        switch (keyByte)
        {
          default:
            // Decodes the full key, which may span several bytes, then skips its value so unknown
            // fields do not stop the read. Field number 0 is never valid in protobuf, so it aborts
            // decoding.
            pb::Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
case 8:
          instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
case 18:
          instance.PlayerNamePattern = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        }
        #endregion
      }
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest DeserializeLengthDelimited(global::System.IO.Stream stream, FindPlayersToJoinAllianceRequest instance)
    {
      // The prefix is the byte count of the body, and limit is the absolute position where the
      // body ends. For example, a prefix of 5 read at position 0 leaves Position at 1 and limit at
      // 6. The stream must support Position.
      long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      long limit = stream.Position + length;
      while (true)
      {
        // Stopping exactly at limit ends the message. If a field ran past limit, the prefix and
        // the body disagree, so the reader throws.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        // Running out of data before limit means the message is truncated. This differs from the
        // unbounded reader, where end of stream is the normal way to stop.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        #region stream structure
        switch (keyByte)
        {
          default:
            pb::Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
case 8:
          instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
case 18:
          instance.PlayerNamePattern = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        }
        #endregion
      }
      return instance;
    }

    public static FindPlayersToJoinAllianceRequest DeserializeLength(global::System.IO.Stream stream, int length, FindPlayersToJoinAllianceRequest instance)
    {
      // Works the same way as the bounded loop in DeserializeLengthDelimited, except that the
      // caller supplies the length and no prefix is read.
      long limit = stream.Position + length;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        
        #region stream structure
        switch (keyByte)
        {
          default:
            pb::Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            pb::ProtocolParser.SkipKey(stream, key);
            continue;
case 8:
          instance.AllianceId = (long)global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
          continue;
case 18:
          instance.PlayerNamePattern = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
          continue;
        }
        #endregion
      }
      return instance;
    }

    public static byte[] SerializeToBytes(FindPlayersToJoinAllianceRequest instance)
    {
      using(var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    public static void Serialize(global::System.IO.Stream stream, FindPlayersToJoinAllianceRequest instance)
    {
      global::System.IO.MemoryStream __memStream = pb::ProtocolParser.Stack.Pop();
      
      #region  Property AllianceId
      // Writes key byte 8 and then the varint. There is no default-value check, so the id always
      // appears in the output.
      stream.WriteByte((byte)8);
      pb::ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);

      #endregion
      
      #region  Property PlayerNamePattern
      if (instance.PlayerNamePattern != null)
      {
        stream.WriteByte((byte)18);
        // Encoded as UTF-8 bytes, which ReadString turns back into a string on decode.
        pb::ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.PlayerNamePattern));
      }

      #endregion
      
      pb::ProtocolParser.Stack.Push(__memStream);
    }

    public static void SerializeLengthDelimited(global::System.IO.Stream stream, FindPlayersToJoinAllianceRequest instance)
    {
      // The body is serialized in full first because its length has to be written before it. The
      // varint prefix matches the ReadUInt32 in DeserializeLengthDelimited.
      byte[] buffer = SerializeToBytes(instance);
      global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }

  }

    #endregion

}

#pragma warning restore 1591, 0612, 3021
#endregion
