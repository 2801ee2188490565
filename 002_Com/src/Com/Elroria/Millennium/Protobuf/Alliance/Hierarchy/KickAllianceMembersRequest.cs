/*
 * Converts a request that carries one alliance id and a list of player ids to and from the
 * protocol buffer wire format, using the SilentOrbit ProtocolParser helpers for varints and keys.
 * The alliance id travels as field 1, and each player id is sent as its own field 2 varint entry.
 * The static Deserialize overloads read until end of stream, up to a varint length prefix, or up
 * to a length the caller gives, and the instance methods ToObject and ToBytes route to those
 * statics. The length-delimited writer first builds the whole body in memory so that its size can
 * be written ahead of it.
 */
namespace Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy {
  [global::System.Serializable]
  public class KickAllianceMembersRequest : SilentOrbit.ProtocolBuffers.IProtoBuf {
    /// <summary>
    /// Written as field 1 on every Serialize, even when zero. On read, the unsigned varint is cast
    /// to long, so negative values round-trip through their two's-complement bit pattern.
    /// </summary>
    public long AllianceId;
    /// <summary>
    /// Repeated field 2, sent unpacked: each id gets one key byte 16 and one varint.
    /// Deserialization appends to any list already here rather than replacing it, and it creates an
    /// empty list when this is null.
    /// </summary>
    public global::System.Collections.Generic.List<long> PlayerToKickIds;
    public KickAllianceMembersRequest() {}
    /// <summary>
    /// Fills this same object from the buffer, so ids already in PlayerToKickIds stay and the
    /// decoded ids are appended after them.
    /// </summary>
    public SilentOrbit.ProtocolBuffers.IProtoBuf ToObject(byte[] buffer) {
      return Deserialize(buffer, this);
    }
    public static KickAllianceMembersRequest Deserialize(global::System.IO.Stream stream)
    {
      KickAllianceMembersRequest instance = new KickAllianceMembersRequest();
      Deserialize(stream, instance);
      return instance;
    }
    public static KickAllianceMembersRequest DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      KickAllianceMembersRequest instance = new KickAllianceMembersRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static KickAllianceMembersRequest DeserializeLength(global::System.IO.Stream stream, int length)
    {
      KickAllianceMembersRequest instance = new KickAllianceMembersRequest();
      DeserializeLength(stream, length, instance);
      return instance;
    }
    public static KickAllianceMembersRequest Deserialize(byte[] buffer)
    {
      KickAllianceMembersRequest instance = new KickAllianceMembersRequest();
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static KickAllianceMembersRequest Deserialize(byte[] buffer, KickAllianceMembersRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Reads keys until ReadByte returns -1, so the whole rest of the stream is treated as this
    /// message. An empty stream yields AllianceId 0 and an empty list.
    /// </summary>
    public static KickAllianceMembersRequest Deserialize(global::System.IO.Stream stream, KickAllianceMembersRequest instance)
    {
      if(instance.PlayerToKickIds == null)
        instance.PlayerToKickIds = new global::System.Collections.Generic.List<long>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Key 8 is field 1 with wire type 0 (varint), computed as 1 << 3 | 0.
          case 8:
            instance.AllianceId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          // Key 16 is field 2 as a varint. A repeated field 1 overwrites AllianceId, while each
          // field 2 adds another id.
          case 16:
            instance.PlayerToKickIds.Add((long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
            continue;
          // Any other key is decoded in full and its value skipped. This includes multi-byte keys
          // for higher field numbers and fields 1 or 2 sent with another wire type. Field number 0
          // aborts the read with an exception.
          default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            uint field = key.Field;
            if (field == 0)
              throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            continue;
        }
      }
      return instance;
    }
    
    /// <summary>
    /// Needs a stream whose Position can be read. The varint prefix gives the body size, which is
    /// added to the current position to form an absolute end offset, and the loop stops there
    /// instead of at end of stream.
    /// </summary>
    public static KickAllianceMembersRequest DeserializeLengthDelimited(global::System.IO.Stream stream, KickAllianceMembersRequest instance)
    {
      if(instance.PlayerToKickIds == null)
        instance.PlayerToKickIds = new global::System.Collections.Generic.List<long>();
      long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        // Reaching end of stream before the limit means the prefix promised more bytes than exist,
        // so this throws.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.PlayerToKickIds.Add((long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
      // A value or skipped field that crosses the limit leaves Position past it. That case is
      // rejected here so the next message cannot start misaligned.
      if (stream.Position != limit)
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    
    /// <summary>
    /// Works like the length-delimited reader, except the caller supplies the body length, so no
    /// prefix is read from the stream.
    /// </summary>
    public static KickAllianceMembersRequest DeserializeLength(global::System.IO.Stream stream, int length, KickAllianceMembersRequest instance)
    {
      if(instance.PlayerToKickIds == null)
        instance.PlayerToKickIds = new global::System.Collections.Generic.List<long>();
      long limit = stream.Position + length;
      while (stream.Position < limit)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.AllianceId = (long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            continue;
          case 16:
            instance.PlayerToKickIds.Add((long) SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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
        throw new global::SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
      return instance;
    }
    public byte[] ToBytes() {
      return SerializeToBytes(this);
    }
    
    /// <summary>
    /// Takes a MemoryStream from ProtocolParser.Stack and pushes it back at the end, while the
    /// fields go straight to the target stream. Example: AllianceId 5 and one id 7 give the bytes
    /// 08 05 10 07.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, KickAllianceMembersRequest instance)
    {
      var msField = SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Pop();
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.AllianceId);
      // A null list writes no field 2 entries, and that reads back as an empty list, not as null.
      if (instance.PlayerToKickIds != null)
      {
        foreach (var entry in instance.PlayerToKickIds)
        {
          stream.WriteByte(16);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)entry);
        }
      }
      SilentOrbit.ProtocolBuffers.ProtocolParser.Stack.Push(msField);
    }
    
    public static byte[] SerializeToBytes(KickAllianceMembersRequest instance)
    {
      using (var ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    /// <summary>
    /// The body is built first because its size must come before it. For the four-byte example
    /// above, the output is 04 08 05 10 07.
    /// </summary>
    public static void SerializeLengthDelimited(global::System.IO.Stream stream, KickAllianceMembersRequest instance)
    {
      byte[] buffer = SerializeToBytes(instance);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)buffer.Length);
      stream.Write(buffer, 0, buffer.Length);
    }
  
  }
  
}
